/*
 * A shuriken-throwing enemy whose attack spans two turns. When the tick reaches the interval,
 * attack only arms isWarnable. The next turn change shows the warning and arms isGenable, and the
 * one after that aims with TanUtil.tailTo2D, hides the warning, fires 14 shurikens across 120
 * degrees and plays the attack animation. shurikenType picks the pool and attack interval in Awake
 * and the death color in onDead, which replaces the base version step for step and adds the dead
 * animation.
 */
using Tanlib;
using UnityEngine;

public class NormalEnemy : EnemyBase
{
	public MonsterType shurikenType;
	public Animator animator;
	public GameObject warning;

	string shurikenPoolName;
	SpriteRenderer sprite;

	bool isWarnable;
	bool isGenable;

	protected override void Awake()
	{
		base.Awake();
		sprite = GetComponent<SpriteRenderer>();

		animator = GetComponent<Animator>();
		animator.Play("idle");

		setShurikenPoolName();
		isDead = false;
	}

	void setShurikenPoolName()
	{
		// NORMAL, SPEED and TANK are handled; any other type leaves shurikenPoolName and the
		// interval unchanged.
		switch (shurikenType)
		{
			case MonsterType.NORMAL:
				shurikenPoolName = "NormalShurikenPool";
				attackInterval = LevelDesign.getNormalAttackInterval();
				// Starting at 1.0 means the first onTick reaches 1.02, which attacks at once
				// whenever the interval is at most that.
				tick = 1.0f;
				break;
			case MonsterType.SPEED:
				shurikenPoolName = "SpeedShurikenPool";
				attackInterval = LevelDesign.getSpeedAttackInterval();
				tick = 1.0f;
				break;
			case MonsterType.TANK:
				shurikenPoolName = "TankShurikenPool";
				attackInterval = LevelDesign.getDoubleAttackInterval();
				tick = 1.0f;
				break;
		}
	}

	protected override void attack()
	{
		if(true == isDead) {
			return;
		}

		isWarnable = true;
	}

	public override void onReset()
	{
		base.onReset();

		warning.SetActive(false);
		sprite.color = Color.white;
		animator.Play("idle");

		isWarnable = false;
		isGenable = false;
		isDead = false;
	}

	public override void onTurnChange(long turn)
	{
		if (true == isWarnable)
		{
			if(true == isDead) {
				// Returns with isWarnable still set, so a dead enemy never reaches the generate
				// step.
				return;
			}

			warning.SetActive(true);
			isWarnable = false;
			isGenable = true;
		}
		else if (true == isGenable)
		{
			TanUtil.tailTo2D(thisTrans, playerTrans.position);
			warning.SetActive(false);
			isGenable = false;

			circularAttack(120, 14);

			if(false == isDead) {
				animator.Play("attack");
			}
		}
	}

	void circularAttack(int angle, int numOfShuriken)
	{
		if(true == isDead) {
			return;
		}

		// 120 / 14 gives about 8.57 degrees. Seven pairs, with i from 0 to 6, reach about ±51.4
		// degrees, and the i = 0 pair overlaps on the facing angle.
		float arcAngle = (float)angle / numOfShuriken;

		for(int i = 0; i < numOfShuriken / 2; i ++) {
			GameObject go = poolContainer.getObject(shurikenPoolName);
			Transform shuriken = go.transform;
			shuriken.position = thisTrans.position;
			shuriken.Rotate(0, 0, thisTrans.eulerAngles.z + (i * arcAngle));
			// Moves the shuriken one unit along its rotated up so it starts ahead of the enemy
			// rather than on it.
			shuriken.position = shuriken.position + shuriken.up;
			shuriken.GetComponent<Monster>().type = shurikenType;
			shuriken.GetComponent<Monster>().onSpwanEnd();

			GameObject go2 = poolContainer.getObject(shurikenPoolName);
			Transform shuriken2 = go2.transform;
			shuriken2.transform.position = thisTrans.position;
			shuriken2.transform.Rotate(0, 0, thisTrans.eulerAngles.z + (-i * arcAngle));
			shuriken2.position = shuriken2.position + shuriken2.up;
			shuriken2.GetComponent<Monster>().type = shurikenType;
			shuriken2.GetComponent<Monster>().onSpwanEnd();
		}
	}

	void trackingSingleAttack()
	{
		GameObject go = poolContainer.getObject(shurikenPoolName);
		go.transform.position = thisTrans.position;
		go.GetComponent<Monster>().type = shurikenType;
	}

	protected override void onDead()
	{
		// isDead is set first, so repeated lethal hits leave a single death, reward and
		// deactivation.
		if(true == isDead) {
			return;
		}

		isDead = true;

		timeTicker.stop();
		Invoke("deactivate", 1.5f);
		TanUtil.headTo2D(thisTrans, playerTrans.position);
		setSpriteColorToType();
		animator.Play("dead");
		enemySliders.gameObject.SetActive(false);
		rewardItem();
	}

	void setSpriteColorToType()
	{
		switch (shurikenType)
		{
			case MonsterType.NORMAL:
				/* gray */
				sprite.color = TanUtil.getColorBaseFloat(219, 219, 219, 255);
				break;
			case MonsterType.SPEED:
				/* mint */
				sprite.color = TanUtil.getColorBaseFloat(23, 255, 210, 255);
				break;
			case MonsterType.TANK:
				/* violet */
				sprite.color = TanUtil.getColorBaseFloat(204, 82, 255, 255);
				break;
		}
	}
}
