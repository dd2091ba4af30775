/*
 * Counts down 1.2 seconds after TimerStart, then pauses itself, hides the object it was given, and
 * raises a one-shot timeout that TimeOut() reports once.
 */
using UnityEngine;
using UnityEngine.UI;

public class nextTimer : MonoBehaviour {

	private float timer;
	private bool pausedFlag;

	bool timerflag;
	bool timeOutflag;
	GameObject startTimeObj;


	float startTime = 1.2f;

	void Start () {
		ResetTime();
	}


	void Update () {
		if( timerflag ){
			if( pausedFlag ){
				//タイマーストップ
				return;
			}	
			timer -= Time.deltaTime;
			// Pausing here keeps the timer from firing again until the next TimerStart resets it.
			if(timer <= 0f ){
				timeOutflag = true;
				PauseTime();
			}
		}
	}
	public void TimerStart( GameObject obj ){

		startTimeObj = obj;
		timerflag = true;
		ResetTime();

	}
	public void ResetTime(){
		timer = startTime;
		pausedFlag = false;
	}

	public void PauseTime(){
		pausedFlag = true;

		if( null != startTimeObj ){
			startTimeObj.SetActive( false );
			startTimeObj = null;
		}
	
	}

	public bool TimeOut(){
		if( timeOutflag ){
			timeOutflag = false;
			return true;
		}
		return false;
	}

}
