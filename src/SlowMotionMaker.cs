/*
 * Slows game time while a Monster-tagged collider stays in this trigger, then restores it a second
 * later. TimeEffector holds the shared scale; the player animator and a UI object change with it.
 */
using UnityEngine;

public class SlowMotionMaker : MonoBehaviour
{
	public GameObject uiAnim;
	public Animator playerAnimator;
	public bool isPlayerDead = false;

	private void OnTriggerStay2D(Collider2D other)
	{
		// This fires every physics step while overlapping; the IsInvoking check keeps only one
		// restore pending at a time.
		if (other.tag.Equals("Monster")&& !IsInvoking("returnFastMotion"))
		{
			if(!TimeEffector.instance.TimeScale.Equals(0.01f))
			{
				TimeEffector.instance.TimeScale = 0.01f;
				if(!isPlayerDead)
				{
					playerAnimator.speed =0.1f;
				}
				else
				{
					playerAnimator.speed = 1.0f;
				}
				playUIAnim();

				SoundManager.instance.playEffect("slowTime");
			}

			Invoke("returnFastMotion",1.0f);
		}
	}

	private void returnFastMotion()
	{
		TimeEffector.instance.doFastMotion(1.0f,0.2f);
		playerAnimator.speed = 1.0f;
		endUIAnim();
	}

	public void playUIAnim()
	{
		uiAnim.SetActive(true);
	}
	
	public void endUIAnim()
	{
		uiAnim.SetActive(false);
	}

}
