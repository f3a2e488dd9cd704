/*
 * Plays a short squash-then-stretch scale animation on a target transform. playAnim stores the
 * side and enters SQUASH. Update lerps the scale toward the squash shape, then toward stretch,
 * then snaps it to one and stops.
 */
using UnityEngine;

public class SquashAndStretch : MonoBehaviour {
	public Transform targetTrans;
	public Vector2 squash = new Vector2(0.6f, 1.6f);
	public Vector2 stretch = new Vector2(1.0f, 1f);
	private const float NEAR = 0.03f;
	public float animSpeed  = 28;
	public AnimState animState;

	public const int UP_DOWN_SIDE = 1;
	public const int RIGHT_LEFT_SIDE = 2;

	private int whichSide;

	void Update() {
		switch(animState) {
		case AnimState.SQUASH:
			playSquashAnim ();
			break;
		case AnimState.STRETCH:
			playStretchAnim ();
			break;
		case AnimState.NONE:
			break;
		}

	}

	private void playSquashAnim(){
		// Any side value other than these two matches no case, so the state stays SQUASH and
		// nothing moves.
		switch(whichSide){
		case UP_DOWN_SIDE:
			// For up-down hits the squash axes are swapped, so the default 0.6 by 1.6 becomes 1.6
			// wide by 0.6 tall.
			Vector2 reverseSquash = new Vector2 (squash.y, squash.x);
			targetTrans.localScale = Vector2.Lerp (targetTrans.localScale, reverseSquash, Time.deltaTime * animSpeed);

			// Lerp only approaches its target, so the NEAR threshold of 0.03 decides when the next
			// phase starts.
			if(Vector2.Distance (targetTrans.localScale, reverseSquash) < NEAR){
				animState = AnimState.STRETCH;
			}
			break;
		case RIGHT_LEFT_SIDE:
			targetTrans.localScale = Vector2.Lerp (targetTrans.localScale, squash, Time.deltaTime * animSpeed);

			if(Vector2.Distance (targetTrans.localScale, squash) < NEAR){
				animState = AnimState.STRETCH;
			}
			break;
		}

	}

	private void playStretchAnim(){
		targetTrans.localScale = Vector2.Lerp (targetTrans.localScale, stretch, Time.deltaTime * animSpeed);
		
		if(Vector2.Distance (targetTrans.localScale, stretch) < NEAR){
			animState = AnimState.NONE;
			targetTrans.localScale = Vector2.one;
		}
	}

	public void playAnim(int whichSide){
		animState = AnimState.SQUASH;
		this.whichSide = whichSide;
	}
}
