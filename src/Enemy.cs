/*
 * A standalone shooter with a fixed health of 5. Each onTick adds 0.05, and once the total reaches
 * 0.2 it resets the total and fires; onTurnChange fires at once. A shot spawns ten pooled
 * shurikens as mirrored pairs. Health at or below zero hides the slider and deactivates the
 * object.
 */
using Tanlib;
using EZObjectPools;
using UnityEngine;

public class Enemy : MonoBehaviour, IDamagable
{
	public EZObjectPool shurikenPool;
	public Transform player;
	public EnemySliders enemySliders;

	private EZObjectPool EnemyStatusBarPool;


	Transform thisTrans;
	float tick = 0;

	long currenthealth;
	long health;

	void Awake()
	{
		thisTrans = GetComponent<Transform>();

		EnemyStatusBarPool = GameObject.FindGameObjectWithTag("EnemyStatusBarPool").GetComponent<EZObjectPool>();

		health = 5;
		currenthealth = health;
	}

	void OnEnable()
	{
	}

	public void onTurnChange()
	{
		attack();
	}

	public void onTick()
	{
		float attackInterval = 0.2f;

		tick += 0.05f;
		Debug.Log("tick : " + tick);
		// Fills the attack slider as a fraction; for example, 0.1 / 0.2 gives 0.5.
		enemySliders.updateAttackInterval(tick / attackInterval);

		if (tick >= attackInterval)
		{
			tick = 0;
			attack();
		}
	}

	void attack()
	{
		int numOfShuriken = 10;
		float arcAngle = 8f;

		for (int i = 0; i < numOfShuriken / 2; i++)
		{
			GameObject shuriken;
			shurikenPool.TryGetNextObject(thisTrans.position, Quaternion.identity, out shuriken);
			// Pairs fan out at plus and minus i times 8 degrees, with i from 0 to 4, so offsets
			// reach ±32 and the i = 0 pair overlaps on the facing angle.
			shuriken.transform.Rotate(0, 0, thisTrans.eulerAngles.z + (i * arcAngle));

			GameObject shuriken2;
			shurikenPool.TryGetNextObject(thisTrans.position, Quaternion.identity, out shuriken2);
			shuriken2.transform.Rotate(0, 0, thisTrans.eulerAngles.z + (-i * arcAngle));
		}
	}

	public void lookAtPlayer()
	{
		TanUtil.tailTo2D(thisTrans, player.position);
	}

	public void onHitted(long damage)
	{
		currenthealth -= damage;
		enemySliders.updateHealth(currenthealth/(float)health);

		if (currenthealth <= 0)
		{
			enemySliders.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
	}
}
