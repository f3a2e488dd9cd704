/*
 * A chasing enemy that never attacks and blows up on its first hit. onReset makes it visible,
 * tracks the player and starts a loop that turns it toward the player every 0.03 s while the game
 * is idle. onHitted marks it dead at once so later hits are ignored, stops it and updates the
 * health bar. 0.6 s later selfDestruct hides it, shakes the camera and shows the explosion, and
 * onDead follows 1.5 s after that.
 */
using Tanlib;
using EZCameraShake;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BombEnemy : EnemyBase
{
	public GameObject explosion;
	public Move move;
	SpriteRenderer sprite;

	protected override void Awake()
	{
		base.Awake();
		explosion.SetActive(false);
		sprite = GetComponent<SpriteRenderer>();
	}

	public override void onReset()
	{
		base.onReset();

		enemySliders.setVisible(true);
		sprite.color = Color.white;
		move.trackingTarget(playerTrans, 10);
		StartCoroutine(headTo());
	}

	IEnumerator headTo()
	{
		WaitForSeconds wait = new WaitForSeconds(0.03f);

		while (true)
		{
			if (true == GameManager.instance.isGameStateIdle())
			{
				lookAtPlayer();
			}
			yield return wait;
		}
	}

	protected override void attack()
	{
		// no attack
		return;
	}

	public override void onHitted(long damage)
	{
		if (true == isDead)
		{
			return;
		}
		isDead = true;
		move.stopMove();
		currHp -= damage;
		enemySliders.updateHealth(currHp / (float)hp);
		// Invoke finds the method by name, so renaming selfDestruct or onDead breaks these delayed
		// calls.
		Invoke("selfDestruct", 0.6f);
	}

	void selfDestruct()
	{
		sprite.color = Color.clear;
		enemySliders.setVisible(false);
		CameraShaker.Instance.ShakeOnce(1.6f, 20, 0.1f, 0.2f);
		explosion.SetActive(true);
		Invoke("onDead", 1.5f);
	}
}
