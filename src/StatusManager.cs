/*
 * Counts right and wrong answers in a game and passes each one on to the player and enemy
 * animations. Quiz sets the total through questionNumber, and Quiz.GameStart calls gameStart to
 * reset the counts.
 */
using UnityEngine;

public class StatusManager : MonoBehaviour {

	int playerAnsResult;	//自分の正解率
	int enemyAnsResult;		//相手の正解率
	int questionNum;		//回答数
	int allQuestion;
	int changeLevel;		//Ｘのミスを差し引いた問題数

	float enemy_value;		//相手の移動量

	playerControl player;
	enemyControl enemy;
	
	public void  playerAns(bool flag)
	{
		if (flag) {	//プレイヤーの正解


			playerAnsResult++;

			// With 10 questions, 1 correct gives level 0, 3 gives 1, 5 gives 2, 8 gives 3, 9 gives
			// 4 and 10 gives 5.
			if (playerAnsResult <= allQuestion * 0.1f) {
				changeLevel = 0;	//アニメーション（ヘロヘロ〜）
			}else if (playerAnsResult <= allQuestion * 0.3f){
				changeLevel = 1;	//アニメーション（へばり気味〜へばり〜）
			}else if (playerAnsResult <= allQuestion * 0.5f){
				changeLevel = 2;	//アニメーション（エネルギー下がり〜）
			}else if (playerAnsResult <= allQuestion * 0.8f){
				changeLevel = 3;	//アニメーション（通常状態は３〜）
			}else if (playerAnsResult == allQuestion){
				changeLevel = 5;	//アニメーション（大逆転！）
			}else{
				changeLevel = 4;	//アニメーション（ハッピー）
			}

			enemy.playerAnsOKMove(enemy_value);
			player.answerOKMove(changeLevel);

		} else {	//相手の正解
			enemyAnsResult++;
			player.answerNGMove ();
			enemy.playerAnsNGMove();
		}
		questionNum++;
	}
	public void deleteItemPanel(){

	}

	/// <summary>
	/// Replays the player's animation for the current level.
	/// </summary>
	public void changeAnimation(){
		player.answerOKMove (changeLevel);
	}

	public void questionNumber (int number)
	{
		allQuestion = number;
	}

	public int getPlayerAnsResult()
	{
		return playerAnsResult;
	}

	public void gameStart ()
	{
		playerAnsResult = 0;
		questionNum = 0;
		changeLevel = 0;
		enemyAnsResult = 0;

		enemy_value = 1.0f;
	}
	void Awake()
	{
		// The scene needs objects named player and enemy.
		player = GameObject.Find ("player").GetComponent<playerControl>();
		enemy = GameObject.Find ("enemy").GetComponent<enemyControl>();
	}
}
