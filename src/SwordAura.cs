/*
 * A projectile whose damage comes from the stage's enemy attack value. OnEnable restores unit
 * scale, and onReset plays the x-scale tween and starts moving with direction Vector2.up. Touching
 * the boundary stops it and deactivates it.
 */
using UnityEngine;
using Tanlib;

public class SwordAura : MonoBehaviour, IBoundaryTouchable, IResetable
{
	public long damage = 1;
	Move move;
	XScaleTween scaleTweener;

	void Awake()
	{
		move = GetComponent<Move>();
		scaleTweener = GetComponent<XScaleTween>();

		int stage = PrefManager.instance.getIntValue("currStage");
		damage = LevelDesign.getEnemyAttack(stage);
	}

	void OnEnable()
	{
		transform.localScale = Vector2.one;
	}

	public void onReset()
	{
		scaleTweener.play();
		move.direction = Vector2.up;
		move.startMoveWithInitialSpeed();
	}

	public void onTouchBoundary()
	{
		move.stopMove();
		gameObject.SetActive(false);
	}
}
