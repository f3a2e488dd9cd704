/*
 * Manages a group of monsters under one pooled object. Their local positions are saved once in
 * Awake, and each enable shows the warning objects, restores those positions and hides the
 * monsters. onSpawnEnd reveals them, hides the warnings and starts each monster's movement.
 * deactiveAMonster counts down from the monster count and, at zero, deactivates the group two
 * seconds later.
 */
using UnityEngine;

public class MonsterGroup : MonoBehaviour {
	public GameObject[] monsters; // edit on unity
	public Monster[] monsterScript; // edit on unity
	public GameObject[] warning; // edit on unity

	private int aliveMonsters;
	/// <summary>
	/// Parallel to monsters by index; filled in Awake, which runs before the first OnEnable reads
	/// it in loadPos.
	/// </summary>
	private Vector3[] savedPos;


	void Awake(){
		aliveMonsters = monsters.Length;
		savedPos = new Vector3[aliveMonsters];
		savePos ();
	}

	void savePos(){
		for (int i = 0; i < monsters.Length; ++i) {
			savedPos [i] = monsters [i].transform.localPosition;
		}
	}

	void OnEnable(){
		TanUtil.setActive(warning, true);

		aliveMonsters = monsters.Length;
		loadPos ();
		setActiveFalseAllMonster ();
	}


	void loadPos(){
		for (int i = 0; i < monsters.Length; ++i) {
			monsters [i].transform.localPosition = savedPos [i];
		}
	}

	void setActiveFalseAllMonster(){
		for (int i = 0; i < monsters.Length; ++i) {
			monsters [i].SetActive (false);
		}
	}

	void setActiveTrueAllMonster(){
		for (int i = 0; i < monsters.Length; ++i) {
			monsters [i].SetActive (true);
		}
	}

	/// <summary>
	/// With 4 monsters, the fourth call reaches 0 and schedules returnToPool; the count is reset on
	/// the next enable.
	/// </summary>
	public void deactiveAMonster(){
		--aliveMonsters;
		if (aliveMonsters <= 0) {
			Invoke ("returnToPool", 2.0f);
		}
	}

	private void returnToPool(){
		gameObject.SetActive (false);
	}


	public void onSpawnEnd(){
		setActiveTrueAllMonster ();
		TanUtil.setActive(warning, false);

		for (int i = 0; i < monsterScript.Length; ++i) {
			monsterScript[i].onSpwanEnd();
		}


	}
}
