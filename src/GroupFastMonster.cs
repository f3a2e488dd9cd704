/*
 * A fast monster that belongs to a MonsterGroup parent. It stays nearly invisible from enable
 * until its spawn ends, and it reports its death to the group. Its knockback is a short instant
 * move that hands control back to target tracking when it ends.
 */
using UnityEngine;

public class GroupFastMonster : FastMonster {
    MonsterGroup myGroup;

    protected override void Awake() {
        base.Awake();
        // The direct parent must carry a MonsterGroup; it is cached once here.
        myGroup = transform.parent.GetComponent<MonsterGroup>();
    }

    protected override void OnEnable() {
        base.OnEnable();
        hideMonsterSprite();
    }

    void hideMonsterSprite() {
        Color monsterColor = sprite.color;
        // Alpha 0.01 keeps the sprite almost transparent until onSpwanEnd restores it to 1.
        monsterColor.a = 0.01f;
        sprite.color = monsterColor;
    }

    public void showMonsterSprite() {
        Color monsterColor = sprite.color;
        monsterColor.a = 1;
        sprite.color = monsterColor;
    }

    public override void onSpwanEnd() {
        base.onSpwanEnd();
        showMonsterSprite();
    }

    protected override void dead() {
        base.dead();
        myGroup.deactiveAMonster();
    }

    public override void knockback() {
        headToPlayerDirection();
        Vector2 monsterDirectionToPlayer = thisTrans.up;
        // Pushes 6 units along transform.up as set by headToPlayerDirection. At (1, 2) with up =
        // (0, 1), the target is (1, 8), which posToInScreenBoundary then clamps.
        Vector2 targetPos = new Vector2(thisTrans.position.x, thisTrans.position.y) + monsterDirectionToPlayer * 6;
        // Rotation is reset only after up has been read.
        thisTrans.localRotation = Quaternion.identity;
        move.onInstantMoveEnd = knockbackEvent;
        // Cleared for the knockback move; onKnockbackEnd sets it back to true and switches the
        // mover from instant to tracking movement.
        move.onlyRunGameIdle = false;
        move.moveInstantTarget(posToInScreenBoundary(targetPos), 20);
    }

    public override void onKnockbackEnd() {
        move.onlyRunGameIdle = true;
        move.isInstantMove = false;
        move.isTrackingTargetMove = true;
    }
}
