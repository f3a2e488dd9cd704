/*
 * Times each touch and, when a short touch ends, waits 0.08 s and then plays one sound for a
 * single tap or another for a double tap, using the tap count of the last stored touch.
 */
using UnityEngine;
using System.Collections;

public class DoubleTapTest : MonoBehaviour 
{
	float touchDuration = 0;
	Touch touch;

	void Update()
	{
		if (Input.touchCount > 0) 
		{
			touchDuration += Time.deltaTime;

			touch = Input.GetTouch(0);

			// Only touches held under 0.1 s count as taps; the timer resets on any frame without a
			// touch.
			if (touch.phase == TouchPhase.Ended && touchDuration < 0.1f)
				StartCoroutine ("singleOrDouble");
		}

		else {
			touchDuration = 0;
		}
	}

	IEnumerator singleOrDouble()
	{
		yield return new WaitForSeconds(0.08f);

		if (touch.tapCount == 1) {
			Debug.Log ("Single");
			SoundManager.instance.playEffect ("Slot", false, false);
		} else if (touch.tapCount == 2) {
			StopCoroutine("singleOrDouble");
			Debug.Log ("Double");
			SoundManager.instance.playEffect ("baldo", false, false);
		}
	}
}
