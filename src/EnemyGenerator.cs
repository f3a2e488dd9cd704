/*
 * Spawns the current stage's enemies from object pools, using the layout held by EnemyPlacer. gen
 * resets the StageResult counters, then places normal enemies, then bosses. Each one is taken from
 * the pool whose name toPoolName gives for its type, moved to its configured position and reset
 * through its EnemyBase. The stage comes from the "currStage" pref, which is 1-based, so stage 1
 * uses place[0].
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour {
    public Vector2[] spwanOrder;
    public Vector2[] bossSpwanOrder;

    PoolContainer poolContainer;

    void Awake() {
        // Cached in Awake, so the pool container is ready before Start calls gen.
        poolContainer = GameObject.Find("@PoolContainer").GetComponent<PoolContainer>();
    }

    void Start () {
        gen();
    }

    public void gen() {
        StageResult.numOfEnemy = 0;
        StageResult.numOfBossEnemy = 0;
        // Order matters: genNormalEnemy assigns numOfEnemy and genBossEnemy then adds the boss
        // count to it. With 5 normal enemies and 1 boss, numOfEnemy ends at 6 and numOfBossEnemy
        // at 1; calling them the other way round would overwrite the boss count.
        genNormalEnemy();
        genBossEnemy();
    }

    void genNormalEnemy() {
        int currStage = PrefManager.instance.getIntValue("currStage");
        EnemyPlacer.Stage stage = EnemyPlacer.instance.place[currStage - 1];
        StageResult.numOfEnemy = stage.enemyPlace.Length;
        for (int i = 0; i < StageResult.numOfEnemy; i++) {
            GameObject enemy = poolContainer.getObject(toPoolName(stage.enemyPlace[i].enemy));
            enemy.transform.position = stage.enemyPlace[i].enemyPos;
            // Reset runs after the position is set, on the EnemyBase found on the pooled object or
            // its children.
            enemy.GetComponentInChildren<EnemyBase>().onReset();
        }
    }

    string toPoolName(EnemyType type) {
        // A type with no case below leaves the name empty, and that empty name is what getObject
        // receives.
        string name = string.Empty;
        switch(type) {
            case EnemyType.PATTERN:
            name = "NormalTrackingEnemyPool";
            break;

            case EnemyType.SPREAD_NORMAL:
            name = "NormalEnemyPool";
            break;

            case EnemyType.SPREAD_SPEED:
            name = "SpeedEnemyPool";
            break;

            case EnemyType.SPREAD_DOUBLE:
            name = "DoubleEnemyPool";
            break;

            case EnemyType.BOMB:
            name = "BombEnemyPool";
            break;
        }

        return name;
    }

    void genBossEnemy() {
        int currStage = PrefManager.instance.getIntValue("currStage");
        EnemyPlacer.Stage stage = EnemyPlacer.instance.place[currStage - 1];

        StageResult.numOfBossEnemy = stage.bossPlace.Length;
        StageResult.numOfEnemy += stage.bossPlace.Length;

        for (int i = 0; i < stage.bossPlace.Length; i++) {
            GameObject enemy = poolContainer.getObject(toPoolName(stage.bossPlace[i].boss));
            enemy.transform.position = stage.bossPlace[i].bossPos;
            enemy.GetComponentInChildren<EnemyBase>().onReset();
        }
    }

    string toPoolName(BossType type) {
        string name = string.Empty;
        switch(type) {
            case BossType.PATTERN:
            name = "PatternBossEnemy";
            break;

            case BossType.SUMMON:
            name = "SummonerEnemyPool";
            break;

            case BossType.SWORD_AURA:
            name = "SwordAuraEnemyPool";
            break;

            case BossType.TELEPORT:
            name = "TeleportEnemyPool";
            break;
        }

        return name;
    }
}
