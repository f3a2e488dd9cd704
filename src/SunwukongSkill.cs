/*
 * Runs the Sunwukong skill by switching both trajectory objects to their skill visuals and
 * triggering the samurai's attack; endSkill reverses this and hides itself.
 */
using UnityEngine;

public class SunwukongSkill : Skill
{
	public Samurai samurai;
	public SunwukongTrajectory trajectory;
	public SunwukongTrajectory guide;

	protected override void startSkill()
	{
		trajectory.onSkillStart();
		guide.onSkillStart();
		skill.SetActive(true);
		samurai.sunwugongAttack();
	}
		
	public override void endSkill()
	{
		letter.SetActive(false);
		skill.SetActive(false);
		trajectory.onSkillEnd();
		guide.onSkillEnd();
		this.gameObject.SetActive(false);
	}
}
