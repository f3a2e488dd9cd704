/*
 * Spawned item cycle: onReset sets spawn tween endpoints and a random spin, the end of the spawn
 * tween starts a fade with random delay and duration, and the end of the fade deactivates the
 * object.
 */
using UnityEngine;

public class Item : MonoBehaviour, IResetable {

	public TweenPosition genTween;
	public TweenPosition genTween2;
	public UITweener disappearTween;
	protected Transform thisTrans;
	
	void Awake () {
		thisTrans = this.transform;
	}


	public void onReset(){
		setAnimPos ();
		
		Vector3 vec = new Vector3 (0, 0, 1);
		// Integer Range excludes its max, so this is a whole number of degrees from 0 to 359.
		vec.z = UnityEngine.Random.Range (0, 360);
		// Rotate is relative, so spins add up across resets.
		thisTrans.Rotate (vec);
	}

	protected virtual void setAnimPos(){
		genTween2.from = thisTrans.position;
		genTween.to = new Vector3 (0, UnityEngine.Random.Range (2.0f, 3.0f), 0);
		genTween2.to = new Vector3 (thisTrans.position.x + 1, thisTrans.position.y, 0);
	}

	public virtual void onGenAnimEnd(){
		disappearTween.duration = UnityEngine.Random.Range (0.30f, 0.50f);
		disappearTween.delay = UnityEngine.Random.Range (0.40f, 0.6f);
		disappearTween.ResetToBeginning ();
		disappearTween.PlayForward ();
	}

	public void onDisappearAnimEnd(){
		this.gameObject.SetActive (false);
	}
}
