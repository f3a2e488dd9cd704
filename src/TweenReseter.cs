/*
 * Like TweenReset, but it works on the tweens listed in the inspector, which may sit on other
 * objects. It restarts them forward on enable when playForwardOnEnable is set.
 */
using UnityEngine;

public class TweenReseter : MonoBehaviour {
	
	public UITweener[] tweens;
	public EventDelegate onPlayForward;
	public bool playForwardOnEnable = true;

	void OnEnable() {
		if (playForwardOnEnable)
			playForward();
	}

	public virtual void playForward() {
		if (onPlayForward != null)
			onPlayForward.Execute();
		// Runs onPlayForward before the tweens start.
		for(int i=0; i<tweens.Length; i++) {
			tweens[i].PlayForward();
			tweens[i].ResetToBeginning();
		}
	}

	public virtual void playReverse() {
		for(int i=0; i<tweens.Length; i++) {
			tweens[i].PlayReverse();
			tweens[i].ResetToBeginning();
		}
	}

	public void resetToBegining() {
		for(int i=0; i<tweens.Length; i++) {
			tweens[i].ResetToBeginning();
		}
	}
}
