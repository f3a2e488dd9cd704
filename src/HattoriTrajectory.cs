/*
 * Shows the daily object and hides the skill object, reversing that only between onSkillStart and
 * onSkillEnd.
 */
using UnityEngine;

public class HattoriTrajectory : MonoBehaviour {

	public GameObject daily;
	public GameObject skill;
	void Awake () {
		daily.SetActive(true);
		skill.SetActive(false);
	}

	public void onSkillStart(){
		daily.SetActive(false);
		skill.SetActive(true);
	}

	public void onSkillEnd(){
		daily.SetActive(true);
		skill.SetActive(false);
	}
}
