/*
 * Toggles between a daily visual and a skill visual, so exactly one of the two is active after
 * each call.
 */
using UnityEngine;

public class SunwukongTrajectory : MonoBehaviour
{
	public GameObject daily;
	public GameObject skill;

	void Awake()
	{
		daily.SetActive(true);
		skill.SetActive(false);
	}

	public void onSkillStart()
	{
		daily.SetActive(false);
		skill.SetActive(true);
	}
	
	public void onSkillEnd()
	{
		daily.SetActive(true);
		skill.SetActive(false);
	}
}
