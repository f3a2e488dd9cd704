/*
 * Runs each onTick event once per TickInterval of scaled game time while started; start also
 * clears the leftover time.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// While started, runs onTick every TickInterval seconds of game time.
/// </summary>
public class TimeTicker : MonoBehaviour {

	public UnityEvent[] onTick;
	public float TickInterval = 0.02f;
	public bool startOnAwake;

	private bool isTicking;
	private float elapsed;

	void Awake(){
		if (startOnAwake) {
			start ();
		}
	}

	public void start(){
		isTicking = true;
		elapsed = 0;
	}

	public void stop(){
		isTicking = false;
	}

	void Update(){
		if (!isTicking) {
			return;
		}
		elapsed += Time.deltaTime;
		// A 0.05 s frame at the default 0.02 fires two rounds and keeps 0.01; a handler that calls
		// stop ends the loop at once.
		while (isTicking && elapsed >= TickInterval) {
			elapsed -= TickInterval;
			for (int i = 0; i < onTick.Length; i++) {
				onTick [i].Invoke ();
			}
		}
	}
}
