using UnityEngine;

/// <summary>
/// A sword skill. Turned on by Sword.useSkill, it shows its letter, starts after skillDelay and
/// ends when its effect is over.
/// </summary>
public class Skill : MonoBehaviour {

	public GameObject skill;
	public GameObject letter;
	public string sound;
	public float skillDelay;

	protected virtual void OnEnable(){
		letter.SetActive (true);
		Invoke ("startSkill", skillDelay);
	}

	protected virtual void startSkill(){
		skill.SetActive (true);
		SoundManager.instance.playEffect (sound, false, false);
	}

	public virtual void endSkill(){
		letter.SetActive (false);
		skill.SetActive (false);
		gameObject.SetActive (false);
	}
}
