/*
 * Turns touch or left-mouse input into four-direction swipe events plus finger up and down events.
 * Update passes each touch to handleTouchInput; with no touches it passes the mouse button state
 * as touch phases instead. Began records the start time and position. Ended measures the gesture
 * and, if it was quick and long enough, picks the dominant axis and fires the matching swipe
 * delegate, then onFingerUp. The isSwipe flag is cleared on Canceled, so a cancelled gesture
 * cannot count as a swipe.
 */
using UnityEngine;

public class FourWaySwipeController : MonoBehaviour
{
	public EventDelegate onLeftToRightSwipe;
	public EventDelegate onRightToLeftSwipe;
	public EventDelegate onDownToUpSwipe;
	public EventDelegate onUpToDownSwipe;
	public EventDelegate onFingerDown;
	public EventDelegate onFingerUp;
	private bool isSwipe;

	public float maxSwipeTime = 0.5f; // 유효한 스와이프 지속 시간
	public float minSwipeDist = 50.0f; // 유효한 스와이프 이동 최소 거리


	private float fingerStartTime;
	
	private Vector2 fingerStartPos = Vector2.zero;

	private float gestureTime;
	private float gestureDist;
	private Vector2 direction = Vector2.zero;
	private Vector2 swipeType = Vector2.zero;
	
	void Update()
	{
		if(Input.touchCount > 0){
			// Every touch shares one start state, so with several fingers the latest Began
			// overwrites the start time and position.
			foreach(Touch touch in Input.touches){
				this.handleTouchInput(touch.position, touch.phase);
			}
		}
		if(Input.touchCount.Equals(0)){
			if(Input.GetMouseButtonDown(0)){
				this.handleTouchInput(Input.mousePosition, TouchPhase.Began);
			}
			// GetMouseButton is also true on the press and release frames, so those frames also
			// pass Moved, which handleTouchInput ignores.
			if(Input.GetMouseButton(0)){
				this.handleTouchInput(Input.mousePosition, TouchPhase.Moved);
			}
			if(Input.GetMouseButtonUp(0)){
				this.handleTouchInput(Input.mousePosition, TouchPhase.Ended);
			}
		}
	}

	void handleTouchInput(Vector2 position, TouchPhase touchPhase){
		switch(touchPhase){
		case TouchPhase.Began:
			isSwipe = true;
			fingerStartTime = Time.time;
			fingerStartPos = position;
			break;
		// Stationary fires onFingerDown on every frame the finger holds still; the mouse path
		// never sends this phase.
		case TouchPhase.Stationary:
			onFingerDown.Execute();
			break;
		case TouchPhase.Canceled:
			isSwipe = false;
			onFingerUp.Execute();
			break;
		case TouchPhase.Ended:
			calculateSwipeDirection(position);
			onFingerUp.Execute();
			break;
		}
	}

	void calculateSwipeDirection(Vector2 position){
		gestureTime = Time.time - fingerStartTime;
		gestureDist = (position - fingerStartPos).magnitude;
		
		if(isSwipeOccure()){
			calculateDirection (position);
			throwSwipeEvent ();
		}
	}

	bool isSwipeOccure(){
		// Example with the defaults 0.5 and 50: a 0.3 s drag of 80 pixels is a swipe, while a 0.6
		// s drag or a 40-pixel drag is not.
		return (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) ? true : false;
	}

	void calculateDirection(Vector2 position){
		direction = position - fingerStartPos;
		swipeType = Vector2.zero;
		
		if(isHorizontalSwipe ()){
			// Mathf.Sign returns 1 for zero, so exactly one axis of swipeType is nonzero and
			// throwSwipeEvent fires one delegate.
			swipeType = Vector2.right * Mathf.Sign(direction.x);
		}
		else{
			swipeType = Vector2.up * Mathf.Sign(direction.y);
		}
	}

	/// <summary>
	/// Ties, such as a 60 by 60 diagonal, count as vertical.
	/// </summary>
	bool isHorizontalSwipe(){
		return TanMath.Abs (direction.x) > TanMath.Abs (direction.y) ? true : false;
	}

	void throwSwipeEvent(){
		if(!swipeType.x.Equals(0f)){
			if(swipeType.x > 0f){
				onLeftToRightSwipe.Execute();
			}
			else{
				onRightToLeftSwipe.Execute();
			}
		}
		
		if(!swipeType.y.Equals(0f)){
			if(swipeType.y > 0f){
				onDownToUpSwipe.Execute();
			}
			else{
				onUpToDownSwipe.Execute();
			}
		}
	}
}
