/*
 * Runs a timed skill sequence. Enabling it shakes the camera, plays a sound and schedules
 * startSkill after skillDelay. startSkill shows the skill object, puts the player in the fly
 * animation and hides the sword; 0.7 s later a stronger shake, hit and blink effects and a crack
 * sound follow. The trigger damages monsters, enemies and beasts by the sword's damage. endSkill
 * restores idle and the sword half a second later unless the player has won.
 */
using UnityEngine;

public class YingYangSkill : Skill {
	public Sword sword;
	public GameObject skillTwo;
	public Animator playerAnimator;
	public GameObject hitAnim;
	public GameObject blinkAnim;
	public Samurai player;

	protected override void OnEnable(){
		Invoke ("startSkill", skillDelay);
		EZCameraShake.CameraShaker.Instance.ShakeOnce(6f, 13f, .4f, .4f);
		SoundManager.instance.playEffect ("baldo", false, false);
	}

	protected override void startSkill(){
		skill.SetActive (true);
		SoundManager.instance.playEffect (sound, false, false);
		playerAnimator.Play ("anim_player_fly");
		sword.gameObject.SetActive (false);

		Invoke ("shakeCamera", 0.7f);
		Invoke("playCrackSound", 0.7f);
	}

	private void playCrackSound(){
		SoundManager.instance.playEffect ("crack", false, false);
	}

	private void shakeCamera(){
		EZCameraShake.CameraShaker.Instance.ShakeOnce(24f, 28f, .4f, .4f);
		hitAnim.SetActive (true);
		// Turning it off and on again restarts the blink object even when it was already active.
		blinkAnim.SetActive (false);
		blinkAnim.SetActive (true);
	}

	public override void endSkill(){
		base.endSkill ();
		Invoke ("returnToIdle", 0.5f);
	}

	private void returnToIdle(){
		if(!player.isWin){
			playerAnimator.Play ("anim_player_idle");
			sword.gameObject.SetActive (true);
			sword.returnOriginScale ();
		}
		hitAnim.SetActive (false);
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.CompareTag ("Monster")){
			other.GetComponent<Monster> ().onHitted(sword.damage);
		}
		else if(other.CompareTag("Enemy")){
			other.GetComponent<EnemyBase>().onHitted(sword.damage);
		}
		else if(other.CompareTag("Beast")){
			// Beast colliders sit on a child object, so the Monster component is read from the
			// parent.
			other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
		}
	}
}
