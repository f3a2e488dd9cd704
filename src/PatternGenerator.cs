/*
 * Turns shuriken warnings into monster groups one turn later. warnigShuriken picks a difficulty
 * tier by weighted chance, then a random pool in that tier. It takes a group from the pool at the
 * warned position and records it with the next turn number. On every turn change, genShuriken
 * calls onSpawnEnd on each recorded group whose turn matches and then drops those records.
 */
using UnityEngine;
using System.Collections.Generic;
using EZObjectPools;

public class PatternGenerator : MonoBehaviour {

	public EZObjectPool[] easyGroupPools; // edit on unity
	public EZObjectPool[] normalGroupPools; // edit on unity
	public EZObjectPool[] hardGroupPools; // edit on unity

	public Transform playerTrans; // edit on unity
    
	public int genPerTurn; // edit on unity
	public TurnManager turnManager; // edit on unity

	public float easyProb; // edit on unity
	public float normalProb; // edit on unity
	public float hardProb; // edit on unity

	/// <summary>
	/// Filled only in Awake, so inspector changes to the three probabilities after that have no
	/// effect.
	/// </summary>
	private float[] genKindProb;

	private const int INDEX_EASY_PATTERN_GROUP = 0;
	private const int INDEX_NORMAL_PATTERN_GROUP = 1;
	private const int INDEX_HARD_PATTERN_GROUP = 2;



	private const float VALUE_BOUND_X = 9.1f;
	private const float VALUE_BOUND_Y = 15.1f;

	public struct PatternElement
	{
		public long onTurn;
		public MonsterGroup monsterGroup;
	}

	/// <summary>
	/// Groups waiting to burst, each tagged with the turn on which onSpawnEnd is due.
	/// </summary>
	List<PatternElement> lastMonsterGroup = new List<PatternElement>();
	long genTurn = -1;

	void Awake(){
		setGroupKindProb ();
	}

	void setGroupKindProb(){
		genKindProb = new float[3];
		genKindProb [INDEX_EASY_PATTERN_GROUP] = easyProb;
		genKindProb [INDEX_NORMAL_PATTERN_GROUP] = normalProb;
		genKindProb [INDEX_HARD_PATTERN_GROUP] = hardProb;
	}

	public void warnigShuriken(Vector3 position, long turn){
		// A warning on turn 4 is recorded for turn 5, so the group appears at the next turn
		// change.
		long burstTurn = turn + 1;

		randomGroupGenByProb (position,burstTurn);
	}

	public void onTurnChanged(){
		genShuriken (turnManager.getTurn());
	}

	/// <summary>
	/// Matching groups are first all notified and only then removed; the removal loop runs
	/// backwards so RemoveAt never shifts an entry that has not been checked yet.
	/// </summary>
	public void genShuriken(long turn){
		//막샷(샷을 예고하고 터지지전에 전 것이 터지고
		for (int i = 0; i < lastMonsterGroup.Count; ++i) {
			PatternElement element = lastMonsterGroup [i];
			if (element.onTurn.Equals (turn)) {
				lastMonsterGroup [i].monsterGroup.onSpawnEnd ();
			}
		}

		//턴 맞는 elements 삭제
		for (int i = lastMonsterGroup.Count - 1; i >= 0; --i) {
			PatternElement element = lastMonsterGroup [i];
			if (element.onTurn.Equals (turn)) {
				lastMonsterGroup.RemoveAt (i);
			}
		}
	}

	/// <summary>
	/// indexOfGacha weights the three tiers by genKindProb. Random.Range with int bounds excludes
	/// the maximum, so the index covers every pool in the tier. An index outside the three cases
	/// records nothing.
	/// </summary>
	void randomGroupGenByProb(Vector3 position,long turn){
		int indexPatternGroup = TanUtil.indexOfGacha (genKindProb);

		int randomIndex = 0;
		GameObject go;
		PatternElement element;
		switch (indexPatternGroup) {
		case INDEX_EASY_PATTERN_GROUP:
			randomIndex = Random.Range (0,easyGroupPools.Length);
			easyGroupPools [randomIndex].TryGetNextObject (position, Quaternion.identity, out go);

			element.onTurn = turn;
			element.monsterGroup = go.GetComponent<MonsterGroup> ();
			lastMonsterGroup.Add (element);
			break;
		case INDEX_NORMAL_PATTERN_GROUP:
			randomIndex = Random.Range (0,normalGroupPools.Length);
			normalGroupPools [randomIndex].TryGetNextObject (position, Quaternion.identity, out go);

			element.onTurn = turn;
			element.monsterGroup = go.GetComponent<MonsterGroup> ();
			lastMonsterGroup.Add (element);
			break;
		case INDEX_HARD_PATTERN_GROUP:
			randomIndex = Random.Range (0,hardGroupPools.Length);
			hardGroupPools [randomIndex].TryGetNextObject (position, Quaternion.identity, out go);

			element.onTurn = turn;
			element.monsterGroup = go.GetComponent<MonsterGroup> ();
			lastMonsterGroup.Add (element);
			break;
		}
	}

}
