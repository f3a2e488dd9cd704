/*
 * Damages anything tagged Monster, Enemy or Beast that enters this skill's trigger, using the
 * linked sword's damage.
 */
using UnityEngine;

public class LightSkill : Skill {

	public Sword sword;

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag("Monster")) {
			other.GetComponent< Monster >().onHitted(sword.damage);
		} else if (other.CompareTag("Enemy")) {
			other.GetComponent< EnemyBase >().onHitted(sword.damage);
		} else if (other.CompareTag("Beast")) {
			// The Beast collider's parent carries the Monster component.
			other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
		}
	}

}
