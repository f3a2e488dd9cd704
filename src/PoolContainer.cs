using UnityEngine;
using EZObjectPools;

/// <summary>
/// Holds the scene's pools as children named after them.
/// </summary>
public class PoolContainer : MonoBehaviour {

	public GameObject getObject(string poolName){
		GameObject go;
		transform.Find (poolName).GetComponent<EZObjectPool> ().TryGetNextObject (Vector3.zero, Quaternion.identity, out go);
		return go;
	}
}
