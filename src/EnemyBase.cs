/*
 * Abstract base for stage enemies driven by a TimeTicker and by TurnManager turns. Awake caches
 * scene objects found by name and tag, OnEnable subscribes to turn changes, and onReset revives
 * the enemy with stage health, a fresh status bar and a pooled guide pointer. onTick counts toward
 * attackInterval and calls the subclass's attack. onHitted subtracts damage and calls onDead at
 * zero, which stops the ticker, drops rewards, may end the stage and deactivates the parent object
 * 1.5 s later. OnDisable undoes the subscription and hides the guide pointer.
 */
using Tanlib;
using System;
using UnityEngine;

public abstract class EnemyBase : MonoBehaviour, IDamagable, IResetable, ITickable
{
	public long hp;
	public EnemySliders enemySliders;
	public bool isBoss;

	public Sprite normalPointer;
	public Sprite bossPointer;

	protected PoolContainer poolContainer;
	protected Transform thisTrans;
	protected TurnManager turnManager;
	protected long currHp;
	protected TweenAlpha hittedAnim;
	protected ResultCollector result;
	protected GuidePointer guidePointer;
	protected TimeTicker timeTicker;
	protected Transform playerTrans;
	protected float tick;
	/// <summary>
	/// Set by onDead and checked by onHitted so a dead enemy takes no more damage; subclasses also
	/// test it before attacking.
	/// </summary>
	protected bool isDead;

	protected abstract void attack();
	public float attackInterval = 0.6f;

	protected virtual void Awake()
	{
		timeTicker = GetComponent<TimeTicker>();

		int currStage = PrefManager.instance.getIntValue("currStage");

		playerTrans = GameObject.Find("Player").transform;
		thisTrans = transform;
		poolContainer = GameObject.Find("@PoolContainer").GetComponent<PoolContainer>();
		turnManager = GameObject.Find("@TurnManager").GetComponent<TurnManager>();
		hittedAnim = GetComponent<TweenAlpha>();
		result = GameObject.FindGameObjectWithTag("ResultCollector").GetComponent<SamuraiResult>();
	}

	protected virtual void OnEnable()
	{
		turnManager.onTurnChange += onTurnChange;
	}

	public virtual void onReset()
	{
		isDead = false;
		timeTicker.start();

		int currStage = PrefManager.instance.getIntValue("currStage");
		hp = LevelDesign.getEnemyHealth(currStage);
		currHp = hp;

		resetStatusBar();

		GameObject go = poolContainer.getObject("EnemyGuidePointerPool");
		guidePointer = go.GetComponent<GuidePointer>();
		// Each reset takes a new pointer from the pool, and OnDisable hides the current one.
		guidePointer.startGuide(thisTrans);

		if (true == isBoss)
		{
			guidePointer.pointerSprite.sprite = bossPointer;
		}
		else
		{
			guidePointer.pointerSprite.sprite = normalPointer;
		}

		enemySliders.gameObject.SetActive(true);
	}

	protected void resetStatusBar()
	{
		enemySliders.reset();
	}

	public virtual void onTurnChange(long turn)
	{
	}

	public virtual void onTick()
	{
		// With the default interval of 0.6 the slider reads tick / 0.6, so 0.3 gives 0.5; attack
		// runs once tick reaches 0.6, and tick then restarts at zero.
		tick += 0.02f;
		enemySliders.updateAttackInterval(tick / attackInterval);

		if (tick >= attackInterval)
		{
			attack();
			tick = 0;
		}
	}

	public virtual void onHitted(long damage)
	{
		if (true == isDead)
		{
			return;
		}

		currHp -= damage;

		GameObject go = poolContainer.getObject("DamageLabelPool");
		go.GetComponent<DamageLabel>().show(damage, thisTrans.position);

		// For example, hp 100 after a 30-point hit gives 0.7.
		enemySliders.updateHealth(currHp / (float)hp);

		if (currHp <= 0)
		{
			onDead();
		}
		else
		{
			hittedAnim.ResetToBeginning();
			hittedAnim.PlayForward();
		}

	}

	protected virtual void onDead()
	{
		timeTicker.stop();
		// Invoke looks deactivate up by name; it disables the parent object, which is what
		// triggers OnDisable here.
		Invoke("deactivate", 1.5f);
		TanUtil.headTo2D(thisTrans, playerTrans.position);
		enemySliders.gameObject.SetActive(false);
		rewardItem();
		isDead = true;
	}

	public void lookAtPlayer()
	{
		TanUtil.tailTo2D(thisTrans, playerTrans.position);
	}

	protected virtual void OnDisable()
	{
		turnManager.onTurnChange -= onTurnChange;

		if (null != guidePointer)
		{
			guidePointer.gameObject.SetActive(false);
		}
	}

	protected virtual void rewardItem()
	{
		// Random.Range with int bounds excludes the upper bound, so 4 to 6 items drop.
		int numOfItem = UnityEngine.Random.Range(4, 7);

		for (int i = 0; i < numOfItem; i++)
		{
			GameObject go = poolContainer.getObject("ItemPool");
			go.transform.position = thisTrans.position;
			go.GetComponent<Item>().onReset();
		}

		int stage = PrefManager.instance.getIntValue("currStage");

		// The coin reward is doubled only when the stored doubleCoin value is exactly 1.
		bool doubleCoin = PrefManager.instance.getIntValue("doubleCoin").Equals(1);
		long rewardMulitplyFactor = 1;
		if (true == doubleCoin)
		{
			rewardMulitplyFactor = 2;
		}

		result.earnScore("coin", LevelDesign.getCoinAmount(stage) * rewardMulitplyFactor);
		SoundManager.instance.playEffect("genCoin", false, false);

		// This code only ever sets isItemGet to true, so at most one gacha item drops while it
		// stays set.
		if (false == StageResult.isItemGet) {
			float prob = 0;
			// On stage 3 the probability is 80 while isThirdStageGacha is 0.
			if (3 == stage)
			{
				if (0 == PrefManager.instance.getIntValue("isThirdStageGacha"))
				{
					prob = 80;
				}
				else
				{
					prob = LevelDesign.getGachaProb();
				}
			}
			else
			{
				prob = LevelDesign.getGachaProb();
			}

			if (true == TanUtil.isGacha(prob))
			{
				StageResult.isItemGet = true;
				GameObject item = poolContainer.getObject("GachaItemPool");
				item.transform.position = thisTrans.position;
				item.transform.localRotation = Quaternion.identity;
				item.GetComponent<Item>().onReset();
				SoundManager.instance.playEffect("dropGacha", false, false);
			}
		}

		if (isBoss)
		{
			StageResult.numOfBossEnemy--;
			// Bosses and normal enemies count down separately, and either counter reaching zero
			// wins the stage; the isEndGame check stops a second endGame call.
			if (0 == StageResult.numOfBossEnemy && false == GameManager.instance.isEndGame)
			{
				playerTrans.GetComponent<Samurai>().win();
				StageResult.isSuccess = true;
				GameManager.instance.endGame();
			}
		}
		else
		{
			StageResult.numOfEnemy--;
			if (0 == StageResult.numOfEnemy && false == GameManager.instance.isEndGame)
			{
				playerTrans.GetComponent<Samurai>().win();
				StageResult.isSuccess = true;
				GameManager.instance.endGame();
			}
		}
	}

	protected virtual void deactivate()
	{
		thisTrans.parent.gameObject.SetActive(false);
	}
}
