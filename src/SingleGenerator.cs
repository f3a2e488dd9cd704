using UnityEngine;
using EZObjectPools;

/// <summary>
/// Sends out one monster at a time from its place, heading where it faces.
/// </summary>
public class SingleGenerator : MonoBehaviour {

	public EZObjectPool monsterPool;

	public void genMonster(){
		GameObject monster;
		monsterPool.TryGetNextObject (transform.position, transform.rotation, out monster);
		monster.GetComponent<Monster> ().onSpwanEnd ();
	}
}
