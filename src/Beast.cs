/*
 * A summoned creature built on Monster. OnEnable revives it with stage-based health, subscribes it
 * to game-state changes and starts a loop that turns its sprite toward the player every 0.03 s
 * while the game is idle. Game-state changes switch between the move and idle animations and keep
 * the animator speed in step with TimeEffector. Damage lowers health until dead(), which kill()
 * also reaches; it marks the Beast dead once and schedules returnToPool 1.5 s later, whose
 * deactivation unsubscribes it in OnDisable. knockback pushes it 6 units along its facing, and
 * onKnockbackEnd restores the tracking move flags.
 */
using System.Collections;
using System.Collections.Generic;
using Tanlib;
using UnityEngine;

public class Beast : Monster
{
	protected override void Awake() {
		base.Awake();

		hittedAnim = GetComponentInChildren<TweenAlpha>();

		returnToPoolSec = 1.5f;
		// Takes the first Collider2D found on this object or its children, so an empty result
		// would throw here.
		hitBox = GetComponentsInChildren<Collider2D>()[0];
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		isDead = false;

		GameManager.instance.onGameStateChange += onGameStateChange;

		int stage = PrefManager.instance.getIntValue("currStage");
		// Both fields get the same stage value, so the health slider ratio starts at 1.
		maxHealth = health = LevelDesign.getBeastEnemyHealth(stage);

		StartCoroutine(headTo());
		animator.Play("beast_idle");
	}

	protected override void resetRef()
	{
		GameObject go = GameObject.FindGameObjectWithTag("Player");
		player = go.GetComponent<Samurai>();

		playerTrans = go.transform;
		sparkPool = GameObject.FindGameObjectWithTag("SparkMaker").GetComponent<EZObjectPools.EZObjectPool>();
		hitDisplayer = GameObject.FindGameObjectWithTag("HitLabel").GetComponent<HitDisplayer>();
		spriteTrans = sprite.gameObject.transform;
	}

	protected override void playDeadAnim()
	{
		headToPlayerDirection();
		animator.Play("dead");
	}

	protected override void headToPlayerDirection()
	{
		Vector2 playerPos = playerTrans.position;
		TanUtil.headTo2D(spriteTrans, playerPos);
	}

	IEnumerator headTo()
	{
		WaitForSeconds wait = new WaitForSeconds(0.03f);

		// Ends once dead() sets isDead, so a dead Beast stops turning toward the player.
		while (false == isDead)
		{
			if (true == GameManager.instance.isGameStateIdle())
			{
				headToPlayerDirection();
			}
			yield return wait;
		}
	}

	protected override void returnToPool()
	{
		move.stopMove();
		move.onlyRunGameIdle = true;

		gameObject.SetActive(false);
	}

	public override void knockback()
	{
		if (true == isDead)
		{
			return;
		}
		base.headToPlayerDirection();

		// The direction is read before the rotation is reset to identity; for example, at (0,0)
		// facing up the target is (0,6) before posToInScreenBoundary adjusts it.
		Vector2 dir = thisTrans.up;
		Vector2 pos = (Vector2)thisTrans.position + dir * 6;
		thisTrans.localRotation = Quaternion.identity;

		move.onInstantMoveEnd = knockbackEvent;
		move.onlyRunGameIdle = false;
		move.moveInstantTarget(
			posToInScreenBoundary(pos),
			20
		);
	}

	public override void onKnockbackEnd()
	{
		move.onlyRunGameIdle = true;
		move.isInstantMove = false;
		move.isTrackingTargetMove = true;
	}

	public void onGameStateChange(GameState state)
	{
		if (true == isDead)
		{
			return;
		}

		switch (state)
		{
			case GameState.IDLE:
				stopSyncTimeEffector();
				// The old routine is stopped first, so at most one sync loop runs per Beast.
				syncTimeRoutine = StartCoroutine(syncTimeEffector());
				animator.Play("beast_move");
				break;
			default:
				stopSyncTimeEffector();
				animator.Play("beast_idle");
				break;
		}
	}

	void stopSyncTimeEffector()
	{
		if (null != syncTimeRoutine)
		{
			StopCoroutine(syncTimeRoutine);
			syncTimeRoutine = null;
		}
	}

	IEnumerator syncTimeEffector()
	{
		WaitForSeconds wait = new WaitForSeconds(0.1f);

		float lastTimeEffectorTimeScale = TimeEffector.instance.TimeScale;
		float timeEffectorTimeScale = lastTimeEffectorTimeScale;

		animator.speed = lastTimeEffectorTimeScale;

		while (true)
		{
			timeEffectorTimeScale = TimeEffector.instance.TimeScale;
			// Animator speed is written only when the time scale changes, and the check runs every
			// 0.1 s.
			if (false == lastTimeEffectorTimeScale.Equals(timeEffectorTimeScale))
			{
				lastTimeEffectorTimeScale = timeEffectorTimeScale;
				animator.speed = lastTimeEffectorTimeScale;
			}

			yield return wait;
		}
	}

	public override void onHitted(long damage)
	{
		health -= damage;
		// For example, 30 of 40 health left gives 0.75.
		enemySliders.updateHealth(health / (float)maxHealth);

		if (health <= 0)
		{
			enemySliders.gameObject.SetActive(false);
			dead();
		}
		else
		{
			hittedAnim.ResetToBeginning();
			hittedAnim.PlayForward();
		}
	}

	public override void OnDisable()
	{
		GameManager.instance.onGameStateChange -= onGameStateChange;
	}

	public void attack()
	{
		// Only beast_move is remembered as such; any other state, including the attack itself,
		// resumes as beast_idle.
		if (true == animator.GetCurrentAnimatorStateInfo(0).IsName("beast_move"))
		{
			lastAnimatorState = "beast_move";
		}
		else
		{
			lastAnimatorState = "beast_idle";
		}

		animator.Play("beast_attack");
	}

	// call on end animation
	public void onAttackAnimEnd()
	{
		animator.Play(lastAnimatorState);
	}

	public void kill() {
		dead();
	}

	protected override void dead()
	{
		// Keeps kill() and repeated lethal hits from running death twice, which would report the
		// kill and schedule returnToPool again.
		if (true == isDead)
		{
			return;
		}

		isDead = true;

		stopMove();
		hitDisplayer.reportKill();

		sprite.sortingOrder = VALUE_ORDER_IN_LAYER_DEAD;
		gameObject.layer = defaultLayer;

		Invoker.InvokeDelayed(returnToPool, returnToPoolSec);

		move.isTrackingTargetMove = false;

		playDeadAnim();
	}

	public Animator animator;
	public EnemySliders enemySliders;

	TweenAlpha hittedAnim;

	Transform spriteTrans;
	long maxHealth;
	string lastAnimatorState;
	bool isDead;
	Coroutine syncTimeRoutine;
}
