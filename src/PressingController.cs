/*
 * Repeats an event while a finger is held. A coroutine ticks about every 0.01 s and grows a
 * counter; when the finger is down and the counter reaches eventThrowInterval, it fires both
 * delegates and resets the counter. fingerDown and fingerUp set the held flag.
 */
using UnityEngine;
using System.Collections;

public class PressingController : MonoBehaviour {
	public EventDelegate throwEventTo;
	public EventDelegate onThrow;

	public bool startOnWake = true;
	public float eventThrowInterval = 0.2f;
	public float accelerateAfter = 6;
	
	[Header("---------------------- Accelerating input event ----------------------")]
	[Tooltip("If want Accelerating input event then set above zero")]
	[Range(0,1)]
	public float accelerateEvent;
	
	private bool isFingerDown = false;
	private WaitForSeconds wait;
	private float acceleratedThrowInterval;

	private float timeCounter;
	private const float TICK = 0.01f;

	private const string THROW_PRESS_EVENT = "throwPressEvent";
	

	// Use this for initialization
	void Start () {
		if(startOnWake){
			start ();
		}
		this.acceleratedThrowInterval = eventThrowInterval;
	}

	IEnumerator throwPressEvent(){
		wait = new WaitForSeconds (TICK);
		while(true){
			if(isFingerDown && timeCounter >= eventThrowInterval){
				throwEventTo.Execute ();
				onThrow.Execute();
				timeCounter = 0;
			}

			// Example: with accelerateEvent 0.09 each tick adds 0.1, so the interval of 0.2 is
			// reached in 2 ticks instead of 20.
			timeCounter += TICK+accelerateEvent;
			yield return wait;
		}
	}

	public void fingerDown(){
		if(accelerateEvent > 0){
			throwEventTo.Execute ();
			onThrow.Execute();
			// With acceleration on, a press fires at once, then the counter restarts at minus
			// accelerateAfter; with 6 and 0.09 the repeat begins after about 62 ticks.
			timeCounter = -accelerateAfter;
		}

		this.isFingerDown = true;
		this.acceleratedThrowInterval = eventThrowInterval;

	}

	public void fingerUp(){
		this.isFingerDown = false;
	}

	public void start(){
		StartCoroutine (THROW_PRESS_EVENT);
	}

	public void stop(){
		StopCoroutine (THROW_PRESS_EVENT);
	}
}
