/*
 * Collects every UITweener on this GameObject in Awake. On enable, when the flag is set, it runs
 * onPlayForward and then restarts each tween forward.
 */
using UnityEngine;

public class TweenReset : MonoBehaviour {
	public bool playForwardOnEnable = true;
	public EventDelegate onPlayForward;
	private UITweener[] tweens;

	void Awake() {
		tweens = GetComponents<UITweener>();
	}

	void OnEnable() {
		if (playForwardOnEnable)
			playForward();
	}

	public virtual void playForward() {
		if (onPlayForward != null)
			onPlayForward.Execute();
		for(int i=0; i<tweens.Length; i++) {
			// Rewinds each tween to the start of the direction just chosen, so it runs from the
			// beginning.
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
