/*
 * Closing the tutorial starts the game if GameManager flagged a tutorial run, then hides every
 * window; the first close sets didTutorial, and later closes reopen the pause window.
 */
using UnityEngine;

public class TutorialEventHandler : MonoBehaviour {
	
	public void hideTutorial(){
		if (GameManager.instance != null) {
			if (GameManager.instance.doingTutorial.Equals (true)) {
				GameManager.instance.startGame (0.0f);
				GameManager.instance.doingTutorial = false;
			}		
			GameManager.instance.onHideTutorial ();
		}

		WindowManager.instance.hideAll ();
	}
	
	public void hideTutorialAndShowPause(){
		if (PrefManager.instance.getIntValue ("didTutorial").Equals (0)) {
			hideTutorial();
			PrefManager.instance.setIntValue ("didTutorial", 1);
		}
		else {
			hideTutorial();
			WindowManager.instance.show (WindowManager.PAUSE);		
		}
	}
}
