/*
 * Shows the result mark for an answer. Awake makes hidden copies of the right, wrong and timeout
 * prefabs under Panel. answerDisp or timeoutDisp turns one mark on and grows it to 2.2 times over
 * two seconds, and a right answer also spawns effects. clearDisp shrinks the marks to nearly
 * nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;


public class maruPekeMng : MonoBehaviour {



	private GameObject maruSprite;
	private GameObject pekeSprite;
	private GameObject timeoutSprite;

	private GameObject targetPanel;
	public GameObject maruPrefab;
	public GameObject pekePrefab;
	public GameObject timeoutPrefab;
	public GameObject soulEffect;
	public GameObject happyEffect;

	bool ansFlgNow;

	bool timeoutFlg;





	// Use this for initialization
	void Awake () {
		targetPanel = GameObject.Find ("Panel");
		
		maruSprite = (GameObject)Instantiate(maruPrefab);
		// Passing false keeps the prefab's local values, so the line below places the mark inside
		// the panel.
		maruSprite.transform.SetParent (targetPanel.transform, false);
		maruSprite.transform.localPosition = new Vector3 (0.0f, 20.0f, 0.0f);
		maruSprite.name = "maruSprite";
		maruSprite.SetActive(false);
		
		
		pekeSprite = (GameObject)Instantiate(pekePrefab);
		pekeSprite.transform.SetParent (targetPanel.transform, false);
		pekeSprite.transform.localPosition = new Vector3 (0.0f, 20.0f, 0.0f);
		pekeSprite.name = "pekeSprite";
		pekeSprite.SetActive(false);
		
		
		timeoutSprite = (GameObject)Instantiate(timeoutPrefab);
		timeoutSprite.transform.SetParent (targetPanel.transform, false);
		timeoutSprite.transform.localPosition = new Vector3 (0.0f, 20.0f, 0.0f);
		timeoutSprite.name = "timeoutSprite";
		timeoutSprite.SetActive(false);
	}

	public void answerDisp(bool ansFlg)
	{
		// Remembered so that clearDisp knows which mark to shrink.
		ansFlgNow = ansFlg;
		if (ansFlg) {
			maruSprite.SetActive(true);
			iTween.ScaleTo (maruSprite,iTween.Hash( "x", 2.2F, "y", 2.2F, "time", 2.0F));
			GameObject go = Instantiate (soulEffect) as GameObject;
			go.GetComponent<SoulEffect>().posX = -0.5f;

			StartCoroutine(DelayActoin(0.4f, () =>
			                           {
													go = Instantiate (happyEffect, new Vector3 (0.2F, 0.6F, 0), Quaternion.identity) as GameObject;
			                           }));

		} else {
			pekeSprite.SetActive(true);
			iTween.ScaleTo (pekeSprite,iTween.Hash( "x", 2.2F, "y", 2.2F, "time", 2.0F));
		}
	}
	public void timeoutDisp()
	{
		// Lets clearDisp shrink the timeout mark only when it was shown.
		timeoutFlg = true;
		timeoutSprite.SetActive (true);
		iTween.ScaleTo (timeoutSprite,iTween.Hash( "x", 2.2F, "y", 2.2F, "time", 2.0F));
	}

	public void clearDisp()
	{
		if (ansFlgNow) {
			// Shrinking to 0.001 in 0.01 seconds hides the mark while keeping it active, and the
			// next display grows it back from there.
			iTween.ScaleTo (maruSprite,iTween.Hash( "x", 0.001F, "y", 0.001F, "time", 0.01F));
		} else {
			iTween.ScaleTo (pekeSprite,iTween.Hash( "x", 0.001F, "y", 0.001F, "time", 0.01F));
		}
		if (timeoutFlg) {
			timeoutFlg = false;
			iTween.ScaleTo (timeoutSprite,iTween.Hash( "x", 0.001F, "y", 0.001F, "time", 0.01F));
		}
	}

	/// <summary>
	/// Waits in scaled game time, then runs the callback; the wait stops if this object is disabled
	/// first.
	/// </summary>
	public IEnumerator DelayActoin(float dtime, System.Action callback) {
		yield return new WaitForSeconds(dtime);
		callback();
	}
}
