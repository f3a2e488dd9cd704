/*
 * Checks the touch count every frame and exposes an onTouch delegate array.
 */
using UnityEngine;

public class TouchPositionDispatcher : MonoBehaviour {
	public EventDelegate[] onTouch;

	void Update () {
		if(Input.touchCount > 0){
			Touch[] touches = Input.touches;
		}
		if(Input.touchCount.Equals(0)){
		}
	}
}
