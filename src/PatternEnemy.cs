/*
 * An enemy with the same two-turn attack cycle as the other turn-driven enemies. Its warning step
 * hands its position and the turn number to PatternGenerator.warnigShuriken, and the following
 * turn only plays the attack animation. Awake fixes the attack interval from LevelDesign and
 * starts tick at 1.0. onDead replaces the base version, recoloring the sprite by shurikenType and
 * playing the dead animation before dropping rewards.
 */
using Tanlib;
using UnityEngine;

public class PatternEnemy : EnemyBase
{
	public Animator animator;
	public MonsterType shurikenType;

	bool isWarnable;
	bool isGenable;

	SpriteRenderer sprite;
	protected PatternGenerator patternGenerator;

	protected override void Awake()
	{
		base.Awake();

		patternGenerator = GameObject.Find("PatternGenerator").GetComponent<PatternGenerator>();

		sprite = GetComponent<SpriteRenderer>();

		animator = GetComponent<Animator>();
		animator.Play("idle");

		isDead = false;
		attackInterval = LevelDesign.getPatternAttackInterval();
		// The first onTick brings tick to 1.02, so attack runs at once if the interval is at most
		// that.
		tick = 1.0f;
	}

	public override void onReset()
	{
		base.onReset();
		isDead = false;
		sprite.color = Color.white;
		animator.Play("idle");
		isWarnable = false;
		isGenable = false;
	}

	protected override void attack()
	{
		if(true == isDead) {
			return;
		}

		isWarnable = true;
	}

	public override void onTurnChange(long turn)
	{
		if (true == isWarnable)
		{
			if(true == isDead) {
				return;
			}

			patternGenerator.warnigShuriken(thisTrans.position, turn);
			isWarnable = false;
			isGenable = true;
		}
		else if (true == isGenable)
		{
			isGenable = false;
			if(false == isDead) {
				animator.Play("attack");
			}
		}
	}

	protected override void onDead()
	{
		if(true == isDead) {
			return;
		}

		timeTicker.stop();

		isDead = true;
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
