/*
 * Shows the fade-out tween's object and replays that tween from its beginning.
 */
using UnityEngine;

public class SceneAnimationManager : MonoBehaviour {

	public UITweener fadeOut;

	public void fadeOutScene(){
		fadeOut.gameObject.SetActive (true);
		fadeOut.ResetToBeginning ();
		fadeOut.PlayForward ();
	}
}
