/*
 * Holds the damage of an enemy attack object, set once in Awake from the current stage.
 */
using Tanlib;
using UnityEngine;

public class EnemyTrajectory : MonoBehaviour {
	public long damage;

	void Awake()
	{
		int stage = PrefManager.instance.getIntValue("currStage");
		damage = LevelDesign.getEnemyAttack(stage);
	}
}
