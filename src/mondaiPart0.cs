/*
 * Runs the true/false question type by building two hidden answer buttons, showing them when the
 * quiz reports a question is displayed, and scoring the first click or timeout. It then waits out
 * the post-answer delay before handing control back to the quiz. Update acts only while the quiz
 * reports kind 0. activeFlag opens the buttons once per question, and dispResultFlag lets only one
 * result be scored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class mondaiPart0 : MonoBehaviour{

	public GameObject maruButton;
	public GameObject pekeButton;
	GameObject nextButton;
	GameObject targetPanel;
	GameObject maruObj;
	GameObject pekeObj;
	maruPekeMng ansDsp;
	StatusManager statusMng;
	hpBarTimer timer;
	Quiz QuizObj;

	nextTimer nextTimerObj;
	bool dispResultFlag;
	bool activeFlag=true;

	List<GameObject> ansObjList = new List<GameObject>();

	/// <summary>
	/// The clicked object's position in ansObjList is its answer index, so peke counts as 0 and
	/// maru as 1; for example, an AnswerNo() of 1 makes the maru button correct. An object not in
	/// the list leaves i equal to the list count and is scored as wrong.
	/// </summary>
	public void choiceButton(GameObject obj){
		if( !dispResultFlag ){
			dispResultFlag = true;
			timer.PauseTime();

			int i;

			for( i = 0 ; i < ansObjList.Count ; i++ ){
				if( obj == ansObjList[i] )	break;
			}	
			Debug.Log( i );
			Debug.Log( QuizObj.AnswerNo() );
			if( QuizObj.AnswerNo() == i ){
				ansDsp.answerDisp( true );
				Debug.Log("あってるよ！！");
				statusMng.playerAns( true );
			}else{
				ansDsp.answerDisp( false );
				Debug.Log("まちがってるよ！！");
				statusMng.playerAns( false );
			}
			nextTimerObj.TimerStart( null );
		}
	}	

	void Awake(){
		QuizObj = FindObjectOfType<Quiz>();
		nextTimerObj = FindObjectOfType<nextTimer>();

		ansDsp = gameObject.GetComponent<maruPekeMng>();
		statusMng = gameObject.GetComponent<StatusManager>();
		targetPanel = GameObject.Find("Panel");
		///---ここから
		GameObject ansObj = (GameObject)Instantiate( pekeButton);

		//Canvasにする
		ansObj.transform.SetParent(targetPanel.transform,false);

		RectTransform t = ansObj.GetComponent<RectTransform>();
		t.localPosition = new Vector3( -100f, -120, 0 );

		Button b = ansObj.GetComponent<Button>();
		b.onClick.AddListener(( ) => { choiceButton( ansObj ); } );

		// The order of adding fixes the index that choiceButton compares against AnswerNo().
		ansObjList.Add( ansObj );
		ansObj.SetActive(false);
		///---ここまで
		///	----ここからマルボタン
		GameObject ansObj2 = (GameObject)Instantiate( maruButton);
	
		//Canvasにする
		ansObj2.transform.SetParent(targetPanel.transform,false);

		RectTransform t2 = ansObj2.GetComponent<RectTransform>();
		t2.localPosition = new Vector3( 100f, -120, 0 );
		Button b2 = ansObj2.GetComponent<Button>();
		b2.onClick.AddListener(( ) => { choiceButton( ansObj2 ); } );

		ansObjList.Add( ansObj2 );
		ansObj2.SetActive(false);

		timer = FindObjectOfType<hpBarTimer>();
	}


	void Update () {
		if( QuizObj.MondaiKind() == 0 ){

			if( timer.TimerTimeOut() && !dispResultFlag ){
				dispResultFlag = true;
				ansDsp.timeoutDisp();
				Debug.Log ("Timeout!!!");
				statusMng.playerAns(false);
				nextTimerObj.TimerStart( null );
			}
	
			// TimeOut() clears its flag when it returns true, so this reset runs only once per
			// delay.
			if( nextTimerObj.TimeOut() ){
				ansDsp.clearDisp();
				ansObjList[0].SetActive(false);
				ansObjList[1].SetActive(false);
				activeFlag = true;
				QuizObj.nextFlagON();
			}	
			if( activeFlag && QuizObj.DispQuestionFlag() ){
				timer.TimerStart();
				dispResultFlag = false;

				ansObjList[0].SetActive(true);
				ansObjList[1].SetActive(true);
				activeFlag = false;
		
			}
		}
	}
}
