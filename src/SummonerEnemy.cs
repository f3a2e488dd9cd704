/*
 * A boss that summons Beasts on a two-turn cycle. Awake and onReset set boss health from the stage
 * and start tick at attackInterval, so the first onTick calls attack. The next turn change places
 * the warning 4 units ahead, and the turn after that hides it and spawns a pooled Beast at that
 * spot. Each Beast is kept in summonList so onDead can kill those still active.
 */
using Tanlib;
using System.Collections.Generic;
using UnityEngine;

public class SummonerEnemy : EnemyBase
{
	public GameObject warning;

	bool isWarnable;
	bool isGenable;
	Animator animator;
	Vector3 summonPos;

	List<Beast> summonList = new List<Beast>();

	protected override void Awake()
	{
		base.Awake();

		attackInterval = LevelDesign.getSummonerBossAttackInterval();
		tick = attackInterval;

		int stage = PrefManager.instance.getIntValue("currStage");

		hp = LevelDesign.getBossEnemyHealth(stage);
		currHp = hp;
		animator = GetComponent<Animator>();
		animator.Play("idle");
		isDead = false;
		resetStatusBar();
	}

	protected override void attack()
	{
		if(true == isDead) {
			return;
		}

		isWarnable = true;
	}

	void summon()
	{
		if(true == isDead) {
			return;
		}
		GameObject go = poolContainer.getObject("BeastPool");
		go.transform.position = summonPos;
		SoundManager.instance.playEffect("summon", false, false);

		summonList.Add(go.GetComponent<Beast>());
		go.GetComponent<Beast>().onSpwanEnd();
	}

	public override void onReset()
	{
		base.onReset();
		animator.Play("idle");
		warning.SetActive(false);
		isWarnable = false;
		isGenable = false;
		isDead = false;

		int stage = PrefManager.instance.getIntValue("currStage");

		hp = LevelDesign.getBossEnemyHealth(stage);
		currHp = hp;
		attackInterval = LevelDesign.getSummonerBossAttackInterval();
		tick = attackInterval;
		resetStatusBar();
		// place is indexed by stage - 1, so stage 1 reads the first entry; the scale is applied to
		// the parent object.
		float scale = EnemyPlacer.instance.place[stage - 1].bossScale;
		thisTrans.parent.transform.localScale = new Vector2(scale, scale);
	}

	public override void onTurnChange(long turn)
	{
		if (true == isWarnable)
		{
			// Fixed at warning time, so the Beast appears where the warning was shown even if the
			// boss turns in between.
			summonPos = thisTrans.position + thisTrans.up * 4;
			warning.SetActive(true);
			warning.transform.position = summonPos;
			isWarnable = false;
			isGenable = true;
		}
		else if (true == isGenable)
		{
			TanUtil.tailTo2D(thisTrans, playerTrans.position);
			warning.SetActive(false);
			isGenable = false;
			summon();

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

		// Set before base.onDead so a second call returns early; the base sets it again.
		isDead = true;
		base.onDead();
		animator.Play("dead");

		for(int i = 0;i < summonList.Count; i++) {
			if(true == summonList[i].gameObject.activeSelf) {
				summonList[i].kill();
			}
		}
	}
}
