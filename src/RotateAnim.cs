/*
 * Spins its transform about the z axis each physics step, only in the idle game state unless
 * onlyRunGameIdle is off.
 */
using UnityEngine;

public class RotateAnim : MonoBehaviour {

	public float speed = 1.0F;
	private Transform thisTrans;
	public bool onlyRunGameIdle = true;

	// Use this for initialization
	void Awake () {
		// Overrides any inspector speed with 2000 degrees per second.
		speed = 2000;
		this.thisTrans = transform;
	}
	
	void FixedUpdate() {
		rotate ();
	}

	private void rotate(){
		if(GameManager.instance.isGameStateIdle () || !onlyRunGameIdle){
			thisTrans.Rotate (Vector3.forward, Time.deltaTime * speed);
		}
	}
}
