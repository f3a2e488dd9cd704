/*
 * Activates the skill object and tells the assigned samurai to use doubleAttack.
 */
using UnityEngine;

public class SainSkill : Skill {

	public Samurai samurai; //edit on unity

	protected override void startSkill(){
		skill.SetActive(true);
		samurai.doubleAttack ();
	}
}
