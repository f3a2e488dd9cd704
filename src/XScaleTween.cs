using UnityEngine;
using System.Collections;

namespace Tanlib
{
	/// <summary>
	/// Widens its object along x, from "from" to "to" over duration.
	/// </summary>
	public class XScaleTween : MonoBehaviour {
		public float from = 1.0f;
		public float to = 3.0f;
		public float duration = 0.5f;

		public void play(){
			StopAllCoroutines ();
			StartCoroutine (widen ());
		}

		IEnumerator widen(){
			for (float time = 0; time < duration; time += Time.deltaTime) {
				setScaleX (Mathf.Lerp (from, to, time / duration));
				yield return null;
			}
			setScaleX (to);
		}

		void setScaleX(float x){
			Vector3 scale = transform.localScale;
			scale.x = x;
			transform.localScale = scale;
		}
	}
}
