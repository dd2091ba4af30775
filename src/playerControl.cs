/*
 * Drives the player's rewards. gameStart picks one random outfit set and hides every item,
 * answerOKMove reveals items by level and pops up a panel naming the newly reached item, and
 * answerNGMove plays a shock animation. The panel grows through iTween, whose completion message
 * calls deleteItemPanel, which shrinks the panel again after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class playerControl : MonoBehaviour {

	Animator animator;
	AudioSource sound;
	int beforeLevel;
	Sprite itemImgSprite;

	public	GameObject[] itemArray; //配列の宣言

	public  string[] itemName;

	public 	Sprite[] dresses;
	public	Sprite[] priDresses;
	public	Sprite[] lods;
	public	Sprite[] pafumes;
	public GameObject dressBase;

	//システムから参照しなければいけないもの
	public GameObject getItemPanelObj;



	public void gameStart(){
		dressBase.SetActive(true);
		for( int i = 0 ; i < itemArray.Length ; i++ ){
			itemArray[i].SetActive(false);
		}
		// One random index selects the sprite from all four arrays, so pafumes, lods and
		// priDresses need at least as many entries as dresses.
		int tmpNumber = UnityEngine.Random.Range( 0 , dresses.Length );
		Debug.Log( tmpNumber );
		itemArray[0].GetComponent<SpriteRenderer>().sprite = pafumes[tmpNumber];
		itemArray[1].GetComponent<SpriteRenderer>().sprite = dresses[tmpNumber];
		itemArray[2].GetComponent<SpriteRenderer>().sprite = lods[tmpNumber];
		itemArray[3].GetComponent<SpriteRenderer>().sprite = priDresses[tmpNumber];
		beforeLevel = 0;
	}
	/// <summary>
	/// Levels swap items in pairs: level 3 replaces item 0 with item 2, and level 4 replaces item 1
	/// with item 3. Levels 1, 2 and 5 only add an item.
	/// </summary>
	public void answerOKMove( int changeLevel ){
		if( changeLevel == 1 ){
			itemArray[0].SetActive(true);
		}else if( changeLevel == 2 ){
			dressBase.SetActive(false);
			itemArray[1].SetActive(true);
		}else if( changeLevel == 3 ){
			itemArray[0].SetActive(false);
			itemArray[2].SetActive(true);
		}else if( changeLevel == 4 ){
			itemArray[1].SetActive(false);
			itemArray[3].SetActive(true);
		}else if( changeLevel == 5 ){
			itemArray[4].SetActive(true);
		}
		// The panel opens only when the level changes. changeLevel then indexes itemName and
		// itemArray at changeLevel-1, so it must be at least 1.
		if( beforeLevel != changeLevel ){
			beforeLevel = changeLevel;
			GameObject obj = getItemPanelObj.transform.FindChild("itemName").gameObject;
			Text itemNameText = obj.GetComponent<Text>();
			itemNameText.text = itemName[changeLevel-1];
				

			SpriteRenderer sr = itemArray[changeLevel-1].GetComponent<SpriteRenderer>();

			GameObject itemImgObj = getItemPanelObj.transform.FindChild("itemImg").gameObject;
			Image itekImg = itemImgObj.GetComponent<Image>();
			itekImg.sprite = sr.sprite;

			// "deleteItemPanel" and "timeCoroutine" are looked up by name, so renaming either
			// method stops the panel from closing.
			iTween.ScaleTo(getItemPanelObj, iTween.Hash("x", 1,"y",1, "time", 0.1f, "oncomplete", "deleteItemPanel", "oncompletetarget", this.gameObject));
		}
		animator.SetTrigger("isAttack");
		sound.Play();

	}
	public void deleteItemPanel(){
		StartCoroutine("timeCoroutine");
	}

	IEnumerator timeCoroutine(){
		yield return new WaitForSeconds( 1.3f );
		iTween.ScaleTo(getItemPanelObj, iTween.Hash("x", 0.01,"y",0.01, "time", 0.1f));
	}

	public void answerNGMove(){
		animator.SetTrigger("isShock");
	}
	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
		sound = GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
