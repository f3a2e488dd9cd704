/*
 * Spins the object about its z axis each physics step, only in the idle game state unless
 * onlyRunGameIdle is cleared.
 */
using UnityEngine;

public class TempRotate : MonoBehaviour
{
    private Transform thisTrans;
    public float speed = 1.0f;
    public bool onlyRunGameIdle = true;

	void Awake ()
    {
        thisTrans = transform;
	}
	
	void FixedUpdate ()
    {
        rotate();
	}

    private void rotate()
    {
        if(GameManager.instance.isGameStateIdle() || !onlyRunGameIdle)
        {
            // In FixedUpdate deltaTime is the fixed step, so speed is degrees per second: 90 turns
            // a quarter circle each second.
            thisTrans.Rotate(Vector3.forward,Time.deltaTime * speed);
        }
    }
}
