/*
 * Counts down from 10 seconds after each TimerStart and shows what remains on a slider as a
 * fraction from 0 to 1. It adds the time used to a game total whenever it pauses, and at zero it
 * pauses and flags a timeout.
 */
using UnityEngine;
using UnityEngine.UI;

public class hpBarTimer : MonoBehaviour {
	
	float timer;
	bool pausedFlag;

	float width;

	bool timerflag;
	bool timeOutflag;

	float startTime = 10.0f;
	
	Slider timerSlider;
	
	float totalTime;

	void Awake()
	{
		ResetTime ();
		timerSlider = GameObject.Find ("timerSlider").GetComponent<Slider> ();
		timeOutflag = false;
		totalTime = 0;
	}

	void Update () {

		if (timerflag) {
			if (pausedFlag){
				return;
			}
			timer -= Time.deltaTime;


			
			timerSlider.value = timer / startTime;
			
			if (timer <= 0){
				PauseTime();
				timeOutflag = true;

			}

		} 

	}

	public void TimerStart ()
	{
		timerflag = true;
		pausedFlag = false;
		ResetTime ();
	}

	public void ResetTime()
	{
		timer = startTime;
	}
	/// <summary>
	/// Stopping with 6.5 seconds left adds 3.5 to totalTime.
	/// </summary>
	public void PauseTime()
	{
		pausedFlag = true;
		totalTime = startTime - timer + totalTime;
		Debug.Log (startTime - timer);
		Debug.Log (totalTime);
	}
	public void GameStart()
	{
		totalTime = 0;
	}
	public float GetGameTime()
	{
		return totalTime;
	}
	/// <summary>
	/// Reports a timeout only once, then clears the flag.
	/// </summary>
	public bool TimerTimeOut()
	{
		if (timeOutflag) {
			timeOutflag = false;
			return true;
		}
		return false;

	}


}
