/*
 * Deals the linked sword's current damage to any tagged target that enters the skill's 2D trigger.
 */
using UnityEngine;

public class FireSkill : Skill {
    public Sword sword;

    void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("Monster")) {
            other.GetComponent<Monster>().onHitted(sword.damage);
        }
        else if(other.CompareTag("Enemy")) {
            other.GetComponent<EnemyBase>().onHitted(sword.damage);
        }
        else if(other.CompareTag("Beast")) {
            other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
        }
    }
}
