/*
 * A TankMonster tied to a MonsterGroup parent. It is hidden at alpha 0.01 from each enable until
 * spawning ends, then shown at full alpha, and each death is reported to the group after the base
 * death logic.
 */
using UnityEngine;

public class GroupTankMonster : TankMonster {
    MonsterGroup myGroup;

    protected override void Awake() {
        base.Awake();
        // Looked up once on the direct parent, so the group must be that parent.
        myGroup = transform.parent.GetComponent<MonsterGroup>();
    }

    protected override void OnEnable() {
        base.OnEnable();
        hideMonsterSprite();
    }

    void hideMonsterSprite() {
        Color monsterColor = sprite.color;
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
}
