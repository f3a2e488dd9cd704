/*
 * Button handlers that close every window, optionally then opening the result window.
 */
using UnityEngine;

public class CreditEventHandler : MonoBehaviour {

	public void hideCredit(){
		WindowManager.instance.hideAll ();
	}

	public void hideCreditAndShowResult(){
		hideCredit ();
		WindowManager.instance.show (WindowManager.RESULT);
	}

}
