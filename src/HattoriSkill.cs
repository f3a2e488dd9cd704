/*
 * Runs a timed, multi-stage sword skill. Enabling shows the letter, shakes the camera and
 * schedules startSkill. From there, Invoke chains drive the double attack, then the skill object
 * and fly animation at 0.7 s, then the crack sound, heavy shake and hit effect at 1.4 s. The
 * player returns to idle 0.5 s after endSkill. Anything tagged Monster, Enemy or Beast that enters
 * its trigger takes the sword's damage.
 */
using UnityEngine;


public class HattoriSkill : Skill {
    public Sword sword;
    public GameObject skillTwo;
    public Animator playerAnimator;
    public GameObject hitAnim;
    public GameObject blinkAnim;
    public Samurai player;
    public HattoriTrajectory trajectory;
    public HattoriTrajectory guide;

    protected override void OnEnable() {
        letter.SetActive(true);
        // Replaces the base OnEnable; startSkill runs skillDelay seconds after enabling.
        Invoke("startSkill", skillDelay);
        EZCameraShake.CameraShaker.Instance.ShakeOnce(6.0f, 13, .4f, .4f);
        SoundManager.instance.playEffect("skillOn");
    }

    protected override void startSkill() {
        trajectory.onSkillStart();
        guide.onSkillStart();
        player.doubleAttack();
        SoundManager.instance.playEffect(sound);
        // Both delays count from startSkill; shakeCamera is scheduled 0.7 s after delayedSkill, so
        // it lands together with the crack sound.
        Invoke("delayedSkill", 0.7f);
        Invoke("playCrackSound", 1.4f);
    }

    void playCrackSound() {
        SoundManager.instance.playEffect("crack");
    }

    void delayedSkill() {
        skill.SetActive(true);
        playerAnimator.Play("anim_player_fly");
        sword.gameObject.SetActive(false);
        Invoke("shakeCamera", 0.7f);
    }

    void shakeCamera() {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(24.0f, 28, .4f, .4f);
        hitAnim.SetActive(true);
        blinkAnim.SetActive(false);
        // Deactivating and then reactivating the blink object runs its OnDisable and OnEnable
        // again, so its effect replays.
        blinkAnim.SetActive(true);
    }

    public override void endSkill() {
        trajectory.onSkillEnd();
        guide.onSkillEnd();
        base.endSkill();
        Invoke("returnToIdle", 0.5f);
    }

    void returnToIdle() {
        // After a win, the sword and idle animation are not restored, but the hit effect is still
        // hidden.
        if (!player.isWin) {
            playerAnimator.Play("anim_player_idle");
            sword.gameObject.SetActive(true);
            sword.returnOriginScale();
        }
        hitAnim.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Monster")) {
            other.GetComponent<Monster>().onHitted(sword.damage);
        }
        else if(other.CompareTag("Enemy")) {
            other.GetComponent<EnemyBase>().onHitted(sword.damage);
        }
        else if(other.CompareTag("Beast")) {
            // Beast colliders are children, so the Monster that takes the damage is on the parent.
            other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
        }
    }
}
