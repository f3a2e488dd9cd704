using UnityEngine;
using System.Collections;

public delegate void Invokable();

/// <summary>
/// Calls a method after a delay, for code that is not a MonoBehaviour or that may be turned off
/// before the delay ends. The runner lives in the current scene and goes with it.
/// </summary>
public class Invoker : MonoBehaviour {

	private static Invoker runner;

	public static void InvokeDelayed(Invokable invokable, float delay){
		if (runner == null) {
			runner = new GameObject ("Invoker").AddComponent<Invoker> ();
		}
		runner.StartCoroutine (runner.invokeAfter (invokable, delay));
	}

	IEnumerator invokeAfter(Invokable invokable, float delay){
		yield return new WaitForSeconds (delay);
		invokable ();
	}
}
