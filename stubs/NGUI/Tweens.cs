// Stand-in for NGUI's tweens (the library is not available here): an enabled tween runs over real
// time from its delay, sets its value on each frame, then turns itself off and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Always plays once on unscaled time; NGUI's tweener also has loop and ping-pong styles and can
/// follow the game's time scale.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float direction = 1f;
	bool hasStarted;
	float startTime;

	void Update()
	{
		if (!hasStarted)
		{
			hasStarted = true;
			startTime = Time.unscaledTime + delay;
		}
		if (Time.unscaledTime < startTime) return;
		factor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * direction;
		bool finished = factor >= 1f || factor <= 0f;
		factor = Mathf.Clamp01(factor);
		OnUpdate(factor);
		if (finished)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	/// <summary>
	/// NGUI also has a public Play(bool forward); here only these two entry points are public.
	/// </summary>
	public void PlayForward() { Play(1f); }
	public void PlayReverse() { Play(-1f); }

	void Play(float way)
	{
		direction = way;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		hasStarted = false;
		factor = direction > 0f ? 0f : 1f;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float t);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float t)
	{
		float value = Mathf.Lerp(from, to, t);
		UIWidget widget = GetComponent<UIWidget>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (widget != null) widget.alpha = value;
		else if (sprite != null) { Color c = sprite.color; c.a = value; sprite.color = c; }
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	protected override void OnUpdate(float t)
	{
		Color value = Color.Lerp(from, to, t);
		UIWidget widget = GetComponent<UIWidget>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (widget != null) widget.color = value;
		else if (sprite != null) sprite.color = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	public bool worldSpace;

	protected override void OnUpdate(float t)
	{
		Vector3 value = Vector3.Lerp(from, to, t);
		if (worldSpace) transform.position = value;
		else transform.localPosition = value;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float t) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, t)); }
}
