/*
 * A boss that fires sword auras on a two-turn cycle. Awake and onReset load boss health and the
 * attack interval from LevelDesign and start tick at the interval, so the first onTick calls
 * attack. The next turn change shows the warning, and the turn after that aims with
 * TanUtil.tailTo2D, hides the warning, launches a pooled SwordAura and plays the attack animation.
 * onReset also scales the parent by the stage's bossScale.
 */
using Tanlib;
using UnityEngine;

public class SwordAuraEnemy : EnemyBase
{
	public GameObject warning;

	bool isWarnable;
	bool isGenable;
	Animator animator;

	protected override void Awake()
	{
		base.Awake();

		attackInterval = LevelDesign.getSwordAuraBossAttackInterval();
		tick = attackInterval;

		int stage = PrefManager.instance.getIntValue("currStage");

		hp = LevelDesign.getBossEnemyHealth(stage);
		currHp = hp;
		animator = GetComponent<Animator>();
		animator.Play("sword_aura_idle");
		isDead = false;
		resetStatusBar();
	}

	public override void onReset()
	{
		base.onReset();
		animator.Play("sword_aura_idle");
		warning.SetActive(false);
		isWarnable = false;
		isGenable = false;
		isDead = false;

		int stage = PrefManager.instance.getIntValue("currStage");

		hp = LevelDesign.getBossEnemyHealth(stage);
		currHp = hp;
		attackInterval = LevelDesign.getSwordAuraBossAttackInterval();
		tick = attackInterval;
		resetStatusBar();
		float scale = EnemyPlacer.instance.place[stage - 1].bossScale;
		thisTrans.parent.transform.localScale = new Vector2(scale, scale);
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

			warning.SetActive(true);
			isWarnable = false;
			isGenable = true;
		}
		else if (true == isGenable)
		{
			TanUtil.tailTo2D(thisTrans, playerTrans.position);
			warning.SetActive(false);
			isGenable = false;
			makeSwordAura();

			if(false == isDead) {
				animator.Play("sword_aura_attack");
			}
		}
	}

	void makeSwordAura()
	{
		if(true == isDead) {
			return;
		}

		SoundManager.instance.playEffect("swordAura", false, false);
		GameObject go = poolContainer.getObject("SwordAuraPool");
		go.transform.position = thisTrans.position;
		// Starts the aura 2 units from the boss along the normalized vector between player and
		// boss, then matches the boss's z rotation before onReset sets it moving.
		Vector3 dir = TanUtil.getNormalizedDirVector(playerTrans.position, thisTrans.position) * 2;
		go.transform.position += dir;

		go.transform.Rotate(0, 0, thisTrans.eulerAngles.z);
		go.GetComponent<SwordAura>().onReset();
	}

	protected override void onDead()
	{
		if(true == isDead) {
			return;
		}

		// Set before base.onDead so repeat calls stop at the guard above.
		isDead = true;

		base.onDead();
		animator.Play("dead");
	}
}
