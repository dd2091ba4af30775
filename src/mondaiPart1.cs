/*
 * Runs the four-choice question type in the same cycle as the true/false handler. Four hidden
 * buttons and a hidden correct-answer marker are built on the panel, and the buttons are filled
 * with the quiz's choice texts when a question is displayed. The first click or timeout is scored,
 * and then the next-question delay starts. The marker is passed to nextTimer so that it is hidden
 * when that delay ends. Update does nothing unless the quiz reports kind 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class mondaiPart1 : MonoBehaviour{
	public GameObject yontakuButton;
	Text youtakuTxt;

	bool dispResultFlag;
	GameObject targetPanel;
	Quiz QuizObj;
	hpBarTimer timer;
	GameObject seikaiMaru;
	public GameObject AkamaruObj;

	maruPekeMng ansDsp;
	StatusManager statusMng;
	nextTimer nextTimerObj;

	struct ButtonFormat{
		public GameObject button;
		public Text txt;
	};	

	List<ButtonFormat> yontakuButtonList = new List<ButtonFormat>();

	bool activeFlag = true;

	public void clickButtonChk( GameObject obj ){
		if( !dispResultFlag ){
			dispResultFlag = true;
			timer.PauseTime();

			string objName = obj.name;
			// The name "4button" has seven characters, so the character at index 7 is the button's
			// loop index; for example, "4button2" gives 2.
			string tmpNumber = objName.Substring( 7 , 1 );
			int intNumber = int.Parse( tmpNumber );
			Debug.Log( intNumber + 1 );
			Debug.Log( QuizObj.AnswerNo());
			int tmpanswer = QuizObj.AnswerNo();
			seikaiMaru.SetActive(true);
			//すまるツケをhoge番目にするぜ！	
			RectTransform rc = seikaiMaru.GetComponent<RectTransform>();
			// AnswerNo() is one-based here: an answer of 2 puts the marker at y = 10 - 100 = -90,
			// the same height as button index 1 at -40 - 50.
			rc.localPosition = new Vector3((110), (10 - ( 50*tmpanswer ) ), 0);


			if( QuizObj.AnswerNo() - 1 == intNumber ){
				ansDsp.answerDisp( true );
				Debug.Log("あってるよ！！");
				statusMng.playerAns( true );
			}else{

				ansDsp.answerDisp( false );
				Debug.Log("まちがってるよ！！");
				statusMng.playerAns( false );
			}

			nextTimerObj.TimerStart( seikaiMaru );	
		}
	}

	void Awake(){
		targetPanel = GameObject.Find ("Panel");

		QuizObj = FindObjectOfType<Quiz>();
		nextTimerObj = FindObjectOfType<nextTimer>();
		ansDsp = gameObject.GetComponent<maruPekeMng>();
		statusMng = gameObject.GetComponent<StatusManager>();
		timer = FindObjectOfType<hpBarTimer>();

		for( int i = 0 ; i < 4 ; i++ ){
			ButtonFormat button;
			button.button = (GameObject)Instantiate( yontakuButton);

			//ちゃんと適応した形でCanvasに表示させるために、
			button.button.transform.SetParent(targetPanel.transform,false);

			RectTransform rc = button.button.GetComponent<RectTransform>();
			rc.localPosition = new Vector3((-5), (-40 -( 50 * i )), 0);

			button.button.name = "4button" + i;

			GameObject t = button.button.transform.FindChild("Text").gameObject;
			button.txt = t.GetComponent<Text>();
			button.txt.text = string.Empty;

			//クリックイベントを追加
			button.button.SetActive(false);
		

			Button b = button.button.GetComponent<Button>();
			// Each loop pass declares its own button struct, so every listener captures the
			// GameObject made in that pass.
			b.onClick.AddListener(( ) => { clickButtonChk( button.button); } );


			//忘れずにリストに格納してあげるっていう・・・・
			yontakuButtonList.Add( button );
		}
		//ここから正解時に表示するマルを生成
		seikaiMaru = (GameObject)Instantiate( AkamaruObj);

		//ちゃんと適応した形でCanvasに表示させるために、
		seikaiMaru.transform.SetParent(targetPanel.transform,false);

		seikaiMaru.name = "Akamaru";

		seikaiMaru.SetActive(false);
	}


	void Update () {
		if(  QuizObj.MondaiKind() == 1 ){
			if( timer.TimerTimeOut() && !dispResultFlag ){
				dispResultFlag = true;
				ansDsp.timeoutDisp();
				Debug.Log ("timeout！！");
				statusMng.playerAns( false );
				nextTimerObj.TimerStart( null );	
			}	

			if( nextTimerObj.TimeOut() ){
				ansDsp.clearDisp();

				for( int i = 0 ; i < 4 ; i++ ){
					yontakuButtonList[i].button.SetActive(false);
					yontakuButtonList[i].txt.text = string.Empty;
				}
				activeFlag = true;
				QuizObj.nextFlagON();

			}	
			if( activeFlag && QuizObj.DispQuestionFlag() ){
				timer.TimerStart();
				dispResultFlag = false;
				// GetSelectAns() must return at least four strings, one per button in
				// top-to-bottom order.
				string[] ansHairetu = QuizObj.GetSelectAns();
				for( int i = 0 ; i < 4 ; i++ ){
					yontakuButtonList[i].button.SetActive( true );
					yontakuButtonList[i].txt.text = ansHairetu[i];
				}
				activeFlag = false;
			}
		}
	}
}
