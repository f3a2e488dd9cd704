using UnityEngine;

/// <summary>
/// Izanami's and Hanzo's shield: once the skill charges, it stops the next hit. The charge itself
/// is spent when the skill attack ends.
/// </summary>
public class Sheild : MonoBehaviour {

	public GameObject sheildEffect;

	private bool isCharged;

	public void chargeSheildSkill(){
		isCharged = true;
		sheildEffect.SetActive (true);
	}

	/// <summary>
	/// True when the shield took the hit.
	/// </summary>
	public bool block(){
		if (!isCharged) {
			return false;
		}
		isCharged = false;
		sheildEffect.SetActive (false);
		SoundManager.instance.playEffect ("sheild", false, false);
		return true;
	}
}
