/*
 * Holds the quiz questions and steps one game through them. Awake parses each QuizDataBase record,
 * turns records of kind 2 into four-choice questions in place, and passes the total to
 * StatusManager. GameStart shuffles the order and resets the timer and scores. Update then shows
 * one question each time nextFlagON asks for the next one. Once every question is passed, Update
 * writes the score, the correct count and the time, and sends a rank to GameManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class Quiz : MonoBehaviour {

	/// <summary>
	/// One question record; answerNo is the 1-based position of the right choice among select1 to
	/// select4, and questionNo is its index in quizWordList.
	/// </summary>
	public struct Word{
		public int questionNo;
		public int no;
		public int kind;
		public string question;
		public int answerNo;
		public string select1;
		public string select2;
		public string select3;
		public string select4;
	}

	int questionNo;
	int answerNo;

	/// <summary>
	/// nextFlag asks for the next question and dispQuestionFlag is true while one is shown; Update
	/// loads a question only when the first is set and the second is not.
	/// </summary>
	bool nextFlag;

	bool dispQuestionFlag;

	int kind;
	string question;

	hpBarTimer gameTime;

	private int[] quizNoArray;
	//得点表示ラベル
	Text questionlabel;
	Text questNoLabel;

	StatusManager statusMng;

	List<Word> quizWordList = new List<Word>();
	Word currentWord;
	int quizDBnum;
	// Use this for initialization
	void Awake () {
		questionlabel = GameObject.Find ("QLabel").GetComponent<Text> ();
		questNoLabel = GameObject.Find ("questNo").GetComponent<Text> ();
		statusMng = gameObject.GetComponent<StatusManager> ();
		gameTime = GameObject.Find ("timerSlider").GetComponent<hpBarTimer> ();

		LoadQuizData ();
		nextFlag = false;
		dispQuestionFlag = false;
		// LoadQuizData must run first, since StatusManager bases its animation levels on this
		// total.
		statusMng.questionNumber(quizWordList.Count);
	}

	// Update is called once per frame
	void Update () {
		// Runs every frame after the last question; once GameManager has shown the result, it
		// ignores later calls until GameStart.
		if (quizWordList.Count == questionNo) {
			float time = gameTime.GetGameTime();

			// The cast drops fractions, so 125.7 seconds shows as 2 minutes 5 seconds.
			int min = (int)time / 60;
			int sec = (int)time % 60;
			string strTime = "かかった時間:" + min.ToString() + "分" + sec.ToString() + "秒";


			int playerAnsResult = statusMng.getPlayerAnsResult ();
			string strResult = questionNo + "問中" + playerAnsResult + "問正解\n";
			
			
			// The percentage is rounded down by integer division, so 2 of 3 correct scores 66.
			int score = playerAnsResult * 100 / questionNo;
			string strScore = "------♪ " + score + "点 ♪------\n";
			questionlabel.text = strScore + strResult + strTime;

			int level;
			// With 10 questions, 3 correct gives rank 0, 5 gives 1, 8 gives 2, 9 gives 3 and 10
			// gives 4.
			if (playerAnsResult <= questionNo * 0.3f) {
				level = 0;
			}else if (playerAnsResult <= questionNo * 0.5f){
				level = 1;
			}else if (playerAnsResult <= questionNo * 0.8f){
				level = 2;
			}else if (playerAnsResult == questionNo){
				level = 4;
			}else {
				level = 3;
			}
			gameObject.GetComponent<GameManager> ().gameResultLevel (level);

		} else if (nextFlag && !dispQuestionFlag) {
			int no = quizNoArray [questionNo];
			currentWord = quizWordList [no];
			questionlabel.text = currentWord.question;
			questNoLabel.text = "[" + (questionNo+1) + "/" + quizWordList.Count+ "]";
			nextFlag = false;
			dispQuestionFlag = true;
		}


	}

	public void GameStart() {
		int num = quizWordList.Count;

		quizNoArray = new int[num]; 

		for (int i=0; i<quizWordList.Count; i++) {
			quizNoArray[i] = i;
		}

		//ランダムにならべかえる
		System.Random rng = new System.Random();
		// Fisher–Yates shuffle: working from the end down, each slot swaps with a random slot at
		// or before it, so every order is equally likely.
		int listnum = quizNoArray.Length;
		while(listnum > 1){
			listnum--;
			int randam = rng.Next(listnum + 1);

			int a = quizNoArray[randam];
			quizNoArray [randam] = quizNoArray [listnum];
			quizNoArray[listnum] = a; 

		}
		//ランダムにならべかえる
		
		for (int i=0; i<quizWordList.Count; i++) {
			Debug.Log (quizNoArray[i]);
		}

		//初期化？
		nextFlag = true;
		// With nextFlag set and questionNo at 0, the next Update shows the first shuffled
		// question.
		dispQuestionFlag = false;
		questionNo = 0;
		gameTime.GameStart ();
		statusMng.gameStart ();
	}

	public int MondaiKind() {
		return currentWord.kind;
	}
	
	public int AnswerNo() {
		return currentWord.answerNo;
	}
	
	public bool DispQuestionFlag() {
		return dispQuestionFlag;
	}
	/// <summary>
	/// The order matches answerNo, so the array index plus one is the choice number.
	/// </summary>
	public string[] GetSelectAns() {
		string[] selectAns = new string[4];
		selectAns[0] = currentWord.select1;
		selectAns[1] = currentWord.select2;
		selectAns[2] = currentWord.select3;
		selectAns[3] = currentWord.select4;

		return selectAns;
	}

	public void nextFlagON() {
		nextFlag = true;
		dispQuestionFlag = false;
		questionNo++;
	}

	void LoadQuizData() {
		QuizDataBase questionDataBase = new QuizDataBase();
		for (int i=0; i<questionDataBase.QuisData.Length; i++) {
			Word data = makeData(questionDataBase.QuisData[i]);
			quizWordList.Add(data);
		}

		quizDBnum = quizWordList.Count;
		// Only kind 2 records become four-choice questions; all other records stay as parsed.
		MakeQuizData4Kind (2);
		
		for (int i=0; i<quizWordList.Count; i++) {
			// Word is a struct, so the copy must be written back for the list to change.
			Word tempWord = quizWordList[i];
			tempWord.questionNo = i;
			quizWordList[i] = tempWord;
		}
	}

	/// <summary>
	/// Parses one comma-separated record into no, kind, question, answer number (an empty field
	/// gives 0) and four choices. Fields cannot hold commas, and fewer than eight fields or a
	/// non-numeric number field throws.
	/// </summary>
	Word makeData(string data) {
		Word word;
		word = new Word();
		string[] dataStr = data.Split(","[0]);
		word.no = int.Parse(dataStr[0]);
		word.kind = int.Parse(dataStr[1]);
		word.question = dataStr[2];
		if (String.Empty != dataStr[3]) {
			word.answerNo = int.Parse(dataStr[3]);
		} else {	//問題文形式
			word.answerNo = 0;
		}
		word.select1 = dataStr[4];
		word.select2 = dataStr[5];
		word.select3 = dataStr[6];
		word.select4 = dataStr[7];
		return word;
	}


	/// <summary>
	/// Builds true-or-false statements for records of the given kind. A randomAnsNo of 0 swaps in a
	/// different answer from another record, and 1 keeps the right one; the results go to two extra
	/// lists.
	/// </summary>
	void MakeQuizData2Kind (int kind){
		
		List<string> selectAns1 = new List<string>();
		
		for (int i = 0; i < quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				string select1 = quizWordList[i].select1;
				selectAns1.Add(select1);
			}
		}
		
		for (int i = 0; i<quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				int randomAnsNo = UnityEngine.Random.Range(0,2);
				
				string question = quizWordList[i].question;
				string select1 = quizWordList[i].select1;
				if (randomAnsNo==0) {
					while(true){
						int randomMonNo = UnityEngine.Random.Range(0, selectAns1.Count);
						if(select1!=selectAns1[randomMonNo]){
							select1 = selectAns1[randomMonNo];
							break;
						}
					}
				} else {
				}
				
				Word data2KindQ;
				data2KindQ = new Word();
				data2KindQ.no = quizWordList.Count;
				data2KindQ.kind = 0;//０＝文章問題　１＝穴埋め問題
				data2KindQ.answerNo = randomAnsNo;
				data2KindQ.select1 = quizWordList[i].select1;
				data2KindQ.question = "日本語で" + question + "は 英語では" + select1 + "である";
				MakeQuizData2KindList.Add(data2KindQ);
				
				Word cngData2KindQ;
				cngData2KindQ = new Word();
				cngData2KindQ.no = quizWordList.Count;
				cngData2KindQ.kind = 0;//０＝文章問題　１＝穴埋め問題
				cngData2KindQ.answerNo = randomAnsNo;
				data2KindQ.select1 = question;
				cngData2KindQ.question = "英語で" + select1 + "は 日本語では" + question + "である";
				CngMakeQuizData2KindList.Add(cngData2KindQ);
			}
		}
		
	}
	
	List<Word> MakeQuizData2KindList = new List<Word>();
	List<Word> CngMakeQuizData2KindList = new List<Word>();
	List<Word> CngMakeQuizData4KindList = new List<Word>();
	
	/// <summary>
	/// Uses the same four-choice build as MakeQuizData4Kind, but the choices come from question
	/// texts, the prompt shows the record's select1, and the results go to a separate list instead
	/// of replacing records.
	/// </summary>
	void CngMakeQuizData4Kind (int kind){
		
		List<string> selectAns1 = new List<string>();
		
		for (int i = 0; i < quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				string question = quizWordList[i].question;
				selectAns1.Add(question);
			}
		}
		
		for (int i = 0; i < quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				
				string[] ansStrs = new string[4];
				
				ansStrs[0] = quizWordList[i].question;
				for (int j = 1; j < ansStrs.Length; j++) {
					int randamNo = UnityEngine.Random.Range(0, selectAns1.Count);
					
					int k = 0;
					
					for(k = 0; k < ansStrs.Length; k++){
						if(selectAns1[randamNo] == ansStrs[k]){
							j--;
							break;
						}
					}
					
					if(k == ansStrs.Length){
						ansStrs[j] = selectAns1[randamNo];
					}
					
				}
				
				Word data4KindQ;
				data4KindQ = new Word();
				int randomAnsNo = UnityEngine.Random.Range(1,5);
				data4KindQ.answerNo = randomAnsNo;
				
				string temp = ansStrs[randomAnsNo-1];
				ansStrs[randomAnsNo-1] = ansStrs[0];
				ansStrs[0] = temp;
				
				data4KindQ.select1 = ansStrs[0];
				data4KindQ.select2 = ansStrs[1];
				data4KindQ.select3 = ansStrs[2];
				data4KindQ.select4 = ansStrs[3];
				data4KindQ.kind = 1;//０＝文章問題　１＝穴埋め問題
				data4KindQ.no = quizWordList.Count;
				data4KindQ.question = "英語の " + quizWordList[i].select1 + "は 日本語では？";
				
				CngMakeQuizData4KindList.Add(data4KindQ);
			}
		}
		
	}
	
	/// <summary>
	/// Turns each record of the given kind into a four-choice question, using the select1 answers
	/// of all such records as the wrong choices.
	/// </summary>
	void MakeQuizData4Kind (int kind){
		
		List<string> selectAns1 = new List<string>();
		
		for (int i = 0; i < quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				string select1 = quizWordList[i].select1;
				selectAns1.Add(select1);
			}
		}
		
		for (int i = 0; i < quizDBnum; i++) {
			if (kind == quizWordList[i].kind) {
				
				string[] ansStrs = new string[4];
				
				ansStrs[0] = quizWordList[i].select1;
				// A draw that matches any filled slot undoes j and retries, so the kind needs at
				// least four distinct answers or this loop never ends.
				for (int j = 1; j < ansStrs.Length; j++) {
					int randamNo = UnityEngine.Random.Range(0, selectAns1.Count);
					
					int k = 0;
					
					for(k = 0; k < ansStrs.Length; k++){
						if(selectAns1[randamNo] == ansStrs[k]){
							j--;
							break;
						}
					}
					
					if(k == ansStrs.Length){
						ansStrs[j] = selectAns1[randamNo];
					}
					
				}
				
				Word data4KindQ = quizWordList[i];
				// Range with ints excludes 5, giving 1 to 4; for 3, slots 0 and 2 swap and the
				// right answer lands in select3.
				int randomAnsNo = UnityEngine.Random.Range(1,5);
				data4KindQ.answerNo = randomAnsNo;
				
				string temp = ansStrs[randomAnsNo-1];
				ansStrs[randomAnsNo-1] = ansStrs[0];
				ansStrs[0] = temp;
				
				data4KindQ.select1 = ansStrs[0];
				data4KindQ.select2 = ansStrs[1];
				data4KindQ.select3 = ansStrs[2];
				data4KindQ.select4 = ansStrs[3];
				data4KindQ.kind = 1;//０＝文章問題　１＝穴埋め問題
				data4KindQ.no = quizWordList.Count;
				data4KindQ.question = data4KindQ.question + "＝？";
				
				quizWordList[i] = data4KindQ;
			}
		}
		
	}
}
