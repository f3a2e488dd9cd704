/*
 * Reacts to the targeting system's strength: at 0.95 or more it replays an alpha tween and makes
 * the sprite opaque, and below that it stops the tween and fades the sprite to 0.3.
 */
using UnityEngine;

public class TargetingEventReceiver : MonoBehaviour
{
	private TweenAlpha maxLengthAnim;
	private SpriteRenderer render;

	private TargetingSystem targetingSystem;

	void Awake()
	{
		maxLengthAnim = GetComponent<TweenAlpha>();
		render =GetComponent<SpriteRenderer>();

		targetingSystem = GameObject.FindWithTag("TargetingSystem").GetComponent<TargetingSystem>();

		// Subscribes once in Awake, so every later strength change reaches this object.
		targetingSystem.onStrengthChange+= onStrengthChange;
	}

	public void onStrengthChange(float strength)
	{
		if(strength>=0.95f)
		{
			maxLengthAnim.ResetToBeginning();
			maxLengthAnim.PlayForward();

			Color color = render.color;
			color.a = 1;
			render.color = color;
		}
		else
		{
			maxLengthAnim.enabled = false;

			Color color = render.color;
			color.a = 0.3f;
			render.color = color;
		}
	}

	void OnDisable()
	{
		// The tween is stopped so it does not keep running while the object is hidden.
		maxLengthAnim.enabled = false;
	}
}
