/*
 * Plays the fragment a tank sheds on its first hit. It faces the player, moves along that heading
 * at speed 25 for 0.6 seconds, then stops and disables itself.
 */
using UnityEngine;

public class TankerFirstDead : MonoBehaviour
{
    public Move move;
    public RotateAnim rotateAnim;
    private Transform thisTrans;

	void Awake ()
    {
        thisTrans = transform;
    }

    public void playDeadAnim(Transform playerTrans)
    {
        // The return is scheduled first, so the object is disabled 0.6 seconds after launch.
        Invoker.InvokeDelayed(returnToPool, 0.600f);

        headToPlayerDirection(playerTrans);

        // The heading is taken from the rotation set by headToPlayerDirection, before the rotation
        // is reset for display.
        Vector2 forward = thisTrans.up;

        thisTrans.localRotation = Quaternion.identity;
        // Clearing onlyRunGameIdle lets the piece move and spin outside the idle game state;
        // returnToPool sets it back.
        move.onlyRunGameIdle = false;
        move.speed = 25.0f;
        move.direction = forward;
        move.move();

        rotateAnim.onlyRunGameIdle = false;
    }

    protected void headToPlayerDirection(Transform playerTrans)
    {
        Vector2 playerPos = playerTrans.position;

        TanUtil.headTo2D(thisTrans, playerPos);
    }

    protected virtual void returnToPool()
    {
        move.stopMove();
        move.onlyRunGameIdle = true;
        rotateAnim.onlyRunGameIdle = true;
        gameObject.SetActive(false);
    }
}
