/*
 * A boss that attacks by teleporting over two turn changes. When its attack fires it only sets
 * isWarnable. The next turn change marks a random spot 3 to 6 units from the player with a
 * warning, and the turn change after that moves the parent object there, faces the player and
 * shows the attack trajectory. Health, attack interval and damage come from LevelDesign for the
 * current stage, both in Awake and again in onReset, which also applies the stage's bossScale.
 */
using UnityEngine;

public class TeleportEnemy : EnemyBase {
    public GameObject warning;
    public GameObject trajectory;
    public EnemyTrajectory enemyTrajectory;

    public long damage = 1;
    float minDistance = 3;
    float maxDistance = 6;

    Animator animator;
    Transform parentTrans;

    Vector3 teleportTargetPos;

    bool isWarnable;
    bool isGenable;

    protected override void Awake() {
        base.Awake();
        attackInterval = LevelDesign.getTeleportBossAttackInterval();
        tick = attackInterval;

        int currStage = PrefManager.instance.getIntValue("currStage");
        hp = LevelDesign.getBossEnemyHealth(currStage);
        // Teleporting moves this parent transform, not the object this script is on.
        parentTrans = thisTrans.parent.transform;
        currHp = hp;
        damage = LevelDesign.getEnemyAttack(currStage);
        animator = GetComponent<Animator>();

        isDead = false;
        resetStatusBar();
    }

    public override void onReset() {
        base.onReset();

        warning.SetActive(false);
        trajectory.SetActive(false);

        isWarnable = false;
        isGenable = false;
        isDead = false;

        animator.Play("teleport_idle");
        int currStage = PrefManager.instance.getIntValue("currStage");
        hp = LevelDesign.getBossEnemyHealth(currStage);
        attackInterval = LevelDesign.getTeleportBossAttackInterval();
        tick = attackInterval;
        currHp = hp;
        resetStatusBar();

        float bossScale = EnemyPlacer.instance.place[currStage - 1].bossScale;
        // Scale goes on the parent, so the whole boss object is resized; a bossScale of 1.5 gives
        // (1.5, 1.5).
        thisTrans.parent.transform.localScale = new Vector2(bossScale, bossScale);
    }

    protected override void attack() {
        // A dead boss does not start a new warning.
        if(isDead) {
            return;
        }

        isWarnable = true;
    }

    public override void onTick() {
        base.onTick();
    }

    public override void onTurnChange(long turn) {
        if (isWarnable) {
            // Float Random.Range includes both ends, so the distance is between 3 and 6.
            float distance = Random.Range(minDistance, maxDistance);
            teleportTargetPos = TanUtil.getCircumferencePos(playerTrans.position, distance);

            warning.SetActive(true);
            warning.transform.position = teleportTargetPos;
            // The flags step from warning to teleport, so the teleport comes one turn change after
            // the warning. If the boss has died by then, the teleport is skipped; onReset clears
            // both flags.
            isWarnable = false;
            isGenable = true;
        }
        else if (isGenable && !isDead) {
            teleportAndAttack();
            isGenable = false;
        }
    }

    private void teleportAndAttack() {
        SoundManager.instance.playEffect("teleportAttack");

        animator.Play("teleport_attack");
        warning.SetActive(false);
        // The warning is hidden and the parent is moved onto the marked spot before the boss turns
        // toward the player.
        parentTrans.position = teleportTargetPos;

        lookAtPlayer();
        trajectory.SetActive(true);
    }

    public void onAttackEnd() {
        // Hides the trajectory that teleportAndAttack showed.
        trajectory.SetActive(false);
    }

    protected override void onDead() {
        base.onDead();
        animator.Play("dead");
    }
}
