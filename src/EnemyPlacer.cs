/*
 * Holds per-stage spawn layouts set in the Inspector and exposes the first instance to wake as a
 * static accessor. EnemyGenerator reads place[currStage - 1] from it, and TeleportEnemy reads that
 * stage's bossScale.
 */
using UnityEngine;

public class EnemyPlacer : MonoBehaviour {
    [System.Serializable]
    public struct BossPlace {
        public BossType boss;
        public Vector2 bossPos;
    }

    [System.Serializable]
    public struct EnemyPlace {
        public EnemyType enemy;
        public Vector2 enemyPos;
    }

    [System.Serializable]
    public struct Stage {
        public EnemyPlace[] enemyPlace;
        public BossPlace[] bossPlace;
        public float bossScale;
    }

    public Stage[] place;
    public static EnemyPlacer instance { get; set; }

    void Awake() {
        // Only the first EnemyPlacer to wake is kept; later ones leave instance unchanged.
        if(instance == null) {
            instance = this;
        }
    }
}
