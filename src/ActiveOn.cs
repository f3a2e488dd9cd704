/*
 * Deactivates its game object at start unless running on the target platform.
 */
using UnityEngine;

public class ActiveOn : MonoBehaviour {

	public RuntimePlatform target;

	// Use this for initialization
	void Start () {
		if(Application.platform != target){
			this.gameObject.SetActive(false);
		}
	}
}
