/*
 * A sword trigger with two modes. With isEndWind set it knocks back Monster and Beast colliders;
 * otherwise it deals the sword's damage to Monster, Enemy and Beast colliders. Beast-tagged
 * colliders belong to a child, so their component is read from the parent.
 */
using UnityEngine;

public class EndWind : MonoBehaviour {
	public bool isEndWind;
	public Sword sword;

	void OnTriggerEnter2D(Collider2D other) {
		if(true == isEndWind) {
			if(other.CompareTag("Monster")) {
				other.GetComponent<Monster>().knockback();
			} else if(other.CompareTag("Beast")) {
				other.gameObject.transform.parent.GetComponent<Beast>().knockback();
			}
		} else {
			if(other.CompareTag("Monster")) {
				other.GetComponent<Monster>().onHitted(sword.damage);
			} else if(other.CompareTag("Enemy")) {
				other.GetComponent<EnemyBase>().onHitted(sword.damage);
			} else if(other.CompareTag("Beast")) {
				other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
			}
		}
	}
}
