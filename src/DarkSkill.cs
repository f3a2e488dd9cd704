/*
 * Deals the sword's damage to whatever enters its trigger, picking Monster or EnemyBase by tag.
 * Beast-tagged colliders sit on a child, so their Monster is taken from the parent.
 */
using UnityEngine;

public class DarkSkill : Skill
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.CompareTag("Monster"))
		{
			other.GetComponent<Monster>().onHitted(sword.damage);
			return;
		}
		else if (other.CompareTag("Enemy"))
		{
			other.GetComponent<EnemyBase>().onHitted(sword.damage);
			return;
		}
		else if (other.CompareTag("Beast"))
		{
			other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.damage);
			return;
		}
	}
	public Sword sword;
}
