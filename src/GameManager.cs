/*
 * Runs the game's screen flow and ads. Start hides the play area, the enemy message, both
 * characters and the special background, sets up full-screen and inline ad spots, and leaves the
 * banner hidden. The start button shows the enemy message, and that message's button calls
 * GameStart, which readies the player, the enemy and Quiz. Quiz reports a rank through
 * gameResultLevel, and the next Update turns it into GameOver. GameOver shows the result image,
 * plays a sound and grows the image before a full-screen ad. The repeat button shrinks the image
 * back and starts a new game.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	GameObject gameAreaPanel;
	GameObject startPanel;
	GameObject enemyMsgPanel;
	GameObject gameOverMsg;
	GameObject kekkaMsgObj;

	public Sprite[] kekkaMsg = new Sprite[4];

	public GameObject enemy;
	public GameObject player;
	public GameObject backgroundObj;
	public GameObject kamiBackObj;
	public GameObject kamiPerticle;
	Quiz quiz;

	int gLevel = -2;
	AudioSource enemyMsgPanelsound;
	AudioSource gameOverMsgSound;

	int adViewId;

	// Use this for initialization
	void Start () {
		quiz = gameObject.GetComponent<Quiz>();

		gameAreaPanel = GameObject.Find("Panel");
		startPanel = GameObject.Find("startPanel");
		enemyMsgPanel = GameObject.Find("EnemyMsgPanel");
		kekkaMsgObj = GameObject.Find("kekkaMsg");
		// The result image's parent is the message object, so activating that parent in GameOver
		// shows the image.
		gameOverMsg = kekkaMsgObj.transform.parent.gameObject;
		gameAreaPanel.SetActive(false);
		enemyMsgPanel.SetActive(false);
		enemyMsgPanelsound = enemyMsgPanel.GetComponent<AudioSource>();
		gameOverMsgSound = gameOverMsg.GetComponent<AudioSource>();
		enemy.SetActive(false);
		player.SetActive (false);
		kamiBackObj.SetActive (false);

		IMobileSdkAdsUnityPlugin.registerFullScreen ("PUBLISHER_ID", "MEDIA_ID", "FULLSCREEN_SPOT_ID");

		//フルスクリーン広告
		IMobileSdkAdsUnityPlugin.start("FULLSCREEN_SPOT_ID");

		//インライン広告
		IMobileSdkAdsUnityPlugin.registerInline ("PUBLISHER_ID", "MEDIA_ID", "INLINE_SPOT_ID");
		IMobileSdkAdsUnityPlugin.start("INLINE_SPOT_ID");
		adViewId = IMobileSdkAdsUnityPlugin.show ("INLINE_SPOT_ID", IMobileSdkAdsUnityPlugin.AdType.ADTYPE_INLINE_BANNER, IMobileSdkAdsUnityPlugin.AdAlignPosition.ADALIGN_POSITION_RIGHT, IMobileSdkAdsUnityPlugin.AdValignPosition.ADVALIGN_POSITION_CENTER);
		// The banner is created here but stays hidden until startButtonClk makes it visible.
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId, false);
	}
	
	// Update is called once per frame
	void Update () {
		// On Android the back key arrives as Escape, so pressing it quits the app.
		if (Application.platform == RuntimePlatform.Android
			&& Input.GetKey(KeyCode.Escape)) {
			Application.Quit();
			return;
		}
		// gLevel is -1 while playing and -2 before the first game and once the result has been shown,
		// so only a real rank (0 to 4) triggers GameOver, and only once.
		if (gLevel > -1) {
			GameOver ();
			gLevel = -2;
		}

	}

	void GameOver() {
		// Rank 4 is the all-correct result from Quiz; it adds the special background and a
		// particle spawned 0.4 seconds later at a fixed position.
		if (gLevel == 4) {
			kamiBackObj.SetActive (true);
			StartCoroutine(DelayActoin(0.4f, () =>
			{
				Instantiate (kamiPerticle, new Vector3 (0.2F, 0.6F, 0), Quaternion.identity);
			}));
			kamiPerticle.SetActive (true);

		}
		Image img = kekkaMsgObj.GetComponent<Image> ();
		img.sprite = kekkaMsg [gLevel];
		gameOverMsg.SetActive(true);
		gameOverMsgSound.Play();

		// iTween calls dispFullScreenAd by name on this GameObject once the 2-second growth to 2.5
		// times ends, so that method must keep its name and stay public.
		iTween.ScaleTo(kekkaMsgObj,
             iTween.Hash("x",2.5f,
            	"y",2.5f,
             	"time",2.0f,
				"oncomplete","dispFullScreenAd",
				"oncompletetarget",gameObject
));

	}
	public IEnumerator DelayActoin(float dtime, System.Action callback) {
		yield return new WaitForSeconds(dtime);
		callback();
	}

	/// <summary>
	/// gLevel goes to -1 here, so the next rank from Quiz is accepted instead of ignored.
	/// </summary>
	void GameStart() {
		gameAreaPanel.SetActive(true);
		gameOverMsg.SetActive(false);
		enemy.SetActive (true);
		player.GetComponent<playerControl>().gameStart();
		player.SetActive(true);
		gLevel = -1;
		quiz.GameStart ();
	}

	public void gameResultLevel(int level) {
		// Ignored before the first game and after the result is shown until GameStart resets gLevel.
		if (gLevel != -2) {
			gLevel = level;
		}
	}

	public void enemyMsgButtonClk() {
		enemyMsgPanel.SetActive (false);
		GameStart ();
	}

	public void startButtonClk() {
		startPanel.SetActive(false);
		enemyMsgPanel.SetActive(true);
		enemyMsgPanelsound.Play();
		GameObject enemyMsg = enemyMsgPanel.transform.FindChild ("enemyMsg").gameObject;

		iTween.ScaleTo(enemyMsg,
             iTween.Hash("x",1.4,
             "y",1.4,
             "time",1.5f,
				"oncomplete","dispFullScreenAd",
				"oncompletetarget",gameObject
));
		IMobileSdkAdsUnityPlugin.setVisibility (adViewId, true);
	}

	public void dispFullScreenAd() {
		IMobileSdkAdsUnityPlugin.show ("FULLSCREEN_SPOT_ID");
	}

	public void repeatButtonClk() {

		// Undoes the 2.5 times growth so the next result animation starts from normal size.
		kekkaMsgObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		kamiBackObj.SetActive (false);
		GameStart ();
	}
}
