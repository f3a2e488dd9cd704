/*
 * Drives an enemy's attack-interval and health bars: the attack bar is set directly, while the
 * health bar eases each frame toward the last value given to updateHealth.
 */
using UnityEngine;

public class EnemySliders : MonoBehaviour {
    public Slider attackIntervalBar;
    public Slider healthBar;

    float health = 1;

    public void updateAttackInterval(float attackInterval) {
        attackIntervalBar.Value = attackInterval;
    }

    public void updateHealth(float health) {
        this.health = health;
    }

    public void reset() {
        attackIntervalBar.Value = 1;
        healthBar.Value = 1;
    }

    void Update() {
        // Closes a fraction deltaTime*5 of the remaining gap each frame; at 50 fps, going from 1
        // toward 0.5, that fraction is 0.1, giving 0.95.
        healthBar.Value = Mathf.Lerp(healthBar.Value, health, Time.deltaTime * 5);
    }

    public void setVisible(bool isVisible) {
        attackIntervalBar.setVisible(isVisible);
        healthBar.setVisible(isVisible);
    }
}
