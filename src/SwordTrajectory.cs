/*
 * Enables the swing-arc visual and guide that match the saved sword, and applies sword damage to
 * whatever the arc touches while attacking. Awake reads the saved sword index and turns on one
 * entry in each array; the trigger handler then routes damage by tag. The sword constants carry
 * the same values as in Sword and must stay in step with them.
 */
using UnityEngine;

public class SwordTrajectory : MonoBehaviour
{
	public Sword sword;
	public bool isAttacking;
	public GameObject[] trajectory;
	public GameObject[] guideTrajectory;

	/// <summary>
	/// Indexes into trajectory and guideTrajectory; both arrays need at least 21 entries to serve
	/// every case.
	/// </summary>
	private const int INDEX_TRAJECTORY_90 = 0;
	private const int INDEX_TRAJECTORY_100 = 1;
	private const int INDEX_TRAJECTORY_120 = 2;
	private const int INDEX_TRAJECTORY_130 = 3;
	private const int INDEX_TRAJECTORY_135 = 4;
	private const int INDEX_TRAJECTORY_FLAME = 5;
	private const int INDEX_TRAJECTORY_AQUA = 6;
	private const int INDEX_TRAJECTORY_LIGHT = 7;
	private const int INDEX_TRAJECTORY_DARK = 8;
	private const int INDEX_TRAJECTORY_PINKY = 9;
	private const int INDEX_TRAJECTORY_SHURIKEN = 10;
	private const int INDEX_TRAJECTORY_GHOST = 11;
	private const int INDEX_TRAJECTORY_WIND = 12;
	private const int INDEX_TRAJECTORY_HEALTH = 13;
	private const int INDEX_TRAJECTORY_ATTACKER = 14;
	private const int INDEX_TRAJECTORY_IZANAMI = 15;
	private const int INDEX_TRAJECTORY_SUNWUKONG = 16;
	private const int INDEX_TRAJECTORY_SAIN = 17;
	private const int INDEX_TRAJECTORY_YINGYANG = 18;
	private const int INDEX_TRAJECTORY_IZANAGI = 19;
	private const int INDEX_TRAJECTORY_HANJO = 20;
	
	private const int INDEX_SWORD_DEFAULT = 0;
	private const int INDEX_SWORD_NICE_SHOT = 1;
	private const int INDEX_SWORD_BLADE = 2;
	private const int INDEX_SWORD_CAHRLES = 3;
	private const int INDEX_SWORD_BANG = 4;
	private const int INDEX_SWORD_APORIA = 5;
	private const int INDEX_SWORD_FLOWER = 6;
	private const int INDEX_SWORD_HAMMER = 7;
	private const int INDEX_SWORD_ROSE = 8;
	private const int INDEX_SWORD_GOOD = 9;
	private const int INDEX_SWORD_CROSSWALK = 10;
	private const int INDEX_SWORD_DELECIOUS = 11;
	private const int INDEX_SWORD_FALME = 12;
	private const int INDEX_SWORD_AQUA = 13;
	private const int INDEX_SWORD_LIGHT = 14;
	private const int INDEX_SWORD_DARK = 15;
	private const int INDEX_SWORD_PINK = 16;
	private const int INDEX_SWORD_SHURIKEN = 17;
	private const int INDEX_SWORD_GHOST = 18;
	private const int INDEX_SWORD_WIND = 19;
	private const int INDEX_SWORD_HEALTH = 20;
	private const int INDEX_SWORD_ATTACK = 21;
	private const int INDEX_SWORD_IZANAMI = 22;
	private const int INDEX_SWORD_SUNWUKONG = 23;
	private const int INDEX_SWORD_SAIN = 24;
	private const int INDEX_SWORD_YINGYANG = 25;
	private const int INDEX_SWORD_IZANAGI = 26;
	private const int INDEX_SWORD_HANZO = 27;

	void Awake()
	{
		// Only turns entries on; entries not selected here keep whatever active state they had in
		// the scene.
		setTrajectoryFromPref();
	}
	
	private void setTrajectoryFromPref()
	{
		int currentSwordIndex = PrefManager.instance.getIntValue("currentSword");
		
		setActiveTrajectory(currentSwordIndex);
	}
	
	private void setActiveTrajectory(int currentSwordIndex)
	{
		// Sword and arc are always enabled in pairs at the same index, and an index with no case
		// enables nothing.
		switch(currentSwordIndex)
		{
		// Swords 0 to 11 share arcs by angle, matching Sword.getAttackAngle: 90 for 0-3, 135 for
		// 4, 5 and 7, 120 for 6 and 8, 100 for 9, and 130 for 10 and 11.
		case INDEX_SWORD_DEFAULT:
			trajectory[INDEX_TRAJECTORY_90].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_90].SetActive(true);
			break;
			
		case INDEX_SWORD_NICE_SHOT:
			trajectory[INDEX_TRAJECTORY_90].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_90].SetActive(true);
			break;
			
		case INDEX_SWORD_BLADE:
			trajectory[INDEX_TRAJECTORY_90].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_90].SetActive(true);
			break;
			
		case INDEX_SWORD_CAHRLES:
			trajectory[INDEX_TRAJECTORY_90].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_90].SetActive(true);
			break;
			
		case INDEX_SWORD_BANG:
			trajectory[INDEX_TRAJECTORY_135].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_135].SetActive(true);
			break;
			
		case INDEX_SWORD_APORIA:
			trajectory[INDEX_TRAJECTORY_135].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_135].SetActive(true);
			break;
			
		case INDEX_SWORD_FLOWER:
			trajectory[INDEX_TRAJECTORY_120].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_120].SetActive(true);
			break;
			
		case INDEX_SWORD_HAMMER:
			trajectory[INDEX_TRAJECTORY_135].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_135].SetActive(true);
			break;
			
		case INDEX_SWORD_ROSE:
			trajectory[INDEX_TRAJECTORY_120].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_120].SetActive(true);
			break;
			
		case INDEX_SWORD_GOOD:
			trajectory[INDEX_TRAJECTORY_100].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_100].SetActive(true);
			break;
			
		case INDEX_SWORD_CROSSWALK:
			trajectory[INDEX_TRAJECTORY_130].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_130].SetActive(true);
			break;
			
		case INDEX_SWORD_DELECIOUS:
			trajectory[INDEX_TRAJECTORY_130].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_130].SetActive(true);
			break;
			
		// From FALME on, each sword has its own arc at sword index minus 7: FALME 12 uses 5 and
		// HANZO 27 uses 20.
		case INDEX_SWORD_FALME:
			trajectory[INDEX_TRAJECTORY_FLAME].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_FLAME].SetActive(true);
			break;
			
		case INDEX_SWORD_AQUA:
			trajectory[INDEX_TRAJECTORY_AQUA].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_AQUA].SetActive(true);
			break;
			
		case INDEX_SWORD_LIGHT:
			trajectory[INDEX_TRAJECTORY_LIGHT].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_LIGHT].SetActive(true);
			break;
			
		case INDEX_SWORD_DARK:
			trajectory[INDEX_TRAJECTORY_DARK].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_DARK].SetActive(true);
			break;
			
		case INDEX_SWORD_PINK:
			trajectory[INDEX_TRAJECTORY_PINKY].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_PINKY].SetActive(true);
			break;
			
		case INDEX_SWORD_SHURIKEN:
			trajectory[INDEX_TRAJECTORY_SHURIKEN].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_SHURIKEN].SetActive(true);
			break;
			
		case INDEX_SWORD_GHOST:
			trajectory[INDEX_TRAJECTORY_GHOST].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_GHOST].SetActive(true);
			break;
			
		case INDEX_SWORD_WIND:
			trajectory[INDEX_TRAJECTORY_WIND].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_WIND].SetActive(true);
			break;
			
		case INDEX_SWORD_HEALTH:
			trajectory[INDEX_TRAJECTORY_HEALTH].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_HEALTH].SetActive(true);
			break;
			
		case INDEX_SWORD_ATTACK:
			trajectory[INDEX_TRAJECTORY_ATTACKER].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_ATTACKER].SetActive(true);
			break;
			
		case INDEX_SWORD_IZANAMI:
			trajectory[INDEX_TRAJECTORY_IZANAMI].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_IZANAMI].SetActive(true);
			break;
			
		case INDEX_SWORD_SUNWUKONG:
			trajectory[INDEX_TRAJECTORY_SUNWUKONG].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_SUNWUKONG].SetActive(true);
			break;
			
		case INDEX_SWORD_SAIN:
			trajectory[INDEX_TRAJECTORY_SAIN].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_SAIN].SetActive(true);
			break;
			
		case INDEX_SWORD_YINGYANG:
			trajectory[INDEX_TRAJECTORY_YINGYANG].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_YINGYANG].SetActive(true);
			break;
			
		case INDEX_SWORD_IZANAGI:
			trajectory[INDEX_TRAJECTORY_IZANAGI].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_IZANAGI].SetActive(true);
			break;
			
		case INDEX_SWORD_HANZO:
			trajectory[INDEX_TRAJECTORY_HANJO].SetActive(true);
			guideTrajectory[INDEX_TRAJECTORY_HANJO].SetActive(true);
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Hits only count while isAttacking is true; each entry into the trigger deals one
		// getDamage.
		if(other.CompareTag("Monster")&&isAttacking)
		{
			other.GetComponent<Monster>().onHitted(sword.getDamage());
		}
		else if(other.CompareTag("Enemy")&&isAttacking)
		{
			other.GetComponent<EnemyBase>().onHitted(sword.getDamage());
		}
		else if(other.CompareTag("Beast")&&isAttacking)
		{
			other.gameObject.transform.parent.GetComponent<Monster>().onHitted(sword.getDamage());
		}
	}
}
