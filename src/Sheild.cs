using UnityEngine;

/// <summary>
/// Izanami's and Hanzo's shield: once the skill charges, it stops the next hit, then the charge
/// starts over.
/// </summary>
public class Sheild : MonoBehaviour {

	public GameObject sheildEffect;
	public SamuraiStatus samuraiStatus;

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
		samuraiStatus.onUseSkill ();
		return true;
	}
}
