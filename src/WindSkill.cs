/*
 * Knocks back monsters and beasts entering its trigger, reaching a beast through its parent
 * object.
 */
using UnityEngine;

public class WindSkill : Skill {

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("Monster")){
			other.GetComponent<Monster> ().knockback();
		}
		else if(other.CompareTag("Beast")){
			other.gameObject.transform.parent.GetComponent<Beast>().knockback();
		}
	}
}
