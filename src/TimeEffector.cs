using UnityEngine;
using System.Collections;

/// <summary>
/// The game's own time scale for slow motion; what moves with it reads TimeScale.
/// </summary>
public class TimeEffector : MonoBehaviour {

	public static TimeEffector instance { get; set; }

	public float TimeScale = 1.0f;

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Eases TimeScale to the target over the given real seconds.
	/// </summary>
	public void doFastMotion(float target, float seconds){
		StopAllCoroutines ();
		StartCoroutine (easeTo (target, seconds));
	}

	IEnumerator easeTo(float target, float seconds){
		float from = TimeScale;
		for (float time = 0; time < seconds; time += Time.unscaledDeltaTime) {
			TimeScale = Mathf.Lerp (from, target, time / seconds);
			yield return null;
		}
		TimeScale = target;
	}
}
