/*
 * Sets up the equipped sword from saved preferences and drives its swing, hit box and skill. Awake
 * reads the sword index and attack level, derives damage, passives and swing arc, and then picks
 * the sprite. Attack code calls playAttackAnim and setSwordAttack, and returnToHand resets the
 * sword afterward. getDamage scales the stored damage by power, and useSkill enables the skill
 * object mapped to the current sword. A finished skill reports back to SamuraiStatus through
 * onSkillEnd.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sword : MonoBehaviour
{
    /// <summary>
    /// Base attack for the saved attack level, raised by 20% for some swords; getDamage multiplies
    /// it by power.
    /// </summary>
    public long damage;
    public float attackAngle;
    public TweenRotation rotationAnim;
    public Transform samuraiTrans;
    public Sprite[] normalSprite;
    public GameObject[] skills;
    public SamuraiStatus samuraiStatus;

    private SpriteRenderer spriteRenderer; 
    private Collider2D hitBox;
    private Vector2 onSamuraiHandPos;
    private Transform thisTrans;
	/// <summary>
	/// Saved sword index; it selects the sprite, the SwordItemInfo entry, the swing angle and the
	/// skill.
	/// </summary>
	public int currentSwordIndex;
    public GameObject attackPassive,healthPassive;

    /// <summary>
    /// Values match the saved sword index and are repeated with the same numbers in
    /// SwordTrajectory, so both lists must change together.
    /// </summary>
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
    
    private void Awake()
    {
        // setSpec must come first because the sprite lookup below uses the currentSwordIndex it
        // loads.
        setSpec();
        hitBox = GetComponent<BoxCollider2D>();
        thisTrans = transform;
        // The hand position is captured from the scene layout so returnToHand can restore it after
        // a swing.
        onSamuraiHandPos = thisTrans.localPosition;
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = normalSprite[currentSwordIndex];
    }

    private void setSpec()
    {
        setSpecFromPref();
        setSwordAnimRotation();
    }

    private void setSpecFromPref()
    {
        currentSwordIndex = PrefManager.instance.getIntValue("currentSword");
        damage = LevelDesign.getAttack(PrefManager.instance.getIntValue("attackLevel"));

        // The 20% bonus casts back to int after multiplying, truncating the result: 55 becomes
        // (int)66.0 = 66 and 57 becomes (int)68.4 = 68.
        switch (currentSwordIndex)
        {
            case INDEX_SWORD_ATTACK:
            damage = (int)(damage * 1.2f);
            break;
            // The health sword gains its passive here and keeps its base damage.
            case INDEX_SWORD_HEALTH:
            healthPassive.SetActive(true);
            break;
            case INDEX_SWORD_IZANAMI:
            damage = (int)(damage * 1.2f);
            break;
            case INDEX_SWORD_SUNWUKONG:
            damage = (int)(damage * 1.2f);
            break;
            case INDEX_SWORD_SAIN:
            damage = (int)(damage * 1.2f);
            break;
            case INDEX_SWORD_YINGYANG:
            damage = (int)(damage * 1.2f);
            break;
            case INDEX_SWORD_IZANAGI:
            damage = (int)(damage * 1.2f);
            break;
            case INDEX_SWORD_HANZO:
            damage = (int)(damage * 1.2f);
            break;
        }

        // Either passive can also come from the sword's data entry, whatever the switch above did.
        if(SwordItemInfo.instance.swords[currentSwordIndex].attack>0)
        {
            attackPassive.SetActive(true);
        }

        if(SwordItemInfo.instance.swords[currentSwordIndex].health>0)
        {
            healthPassive.SetActive(true);
        }
    }

    private void setSwordAnimRotation()
    {
        // The arc is centred on 180 degrees: 90 gives from 135 to 225, and 200 gives from 80 to
        // 280.
        attackAngle = getAttackAngle();
        float from = 180-(attackAngle/2);
        float to = 180+(attackAngle/2);
        rotationAnim.from = new Vector3(0,0,from);
        rotationAnim.to = new Vector3(0,0,to);
    }

    private float getAttackAngle()
    {
        // Any index not listed falls to the default 90-degree arc.
        switch (currentSwordIndex)
        {
            case INDEX_SWORD_DEFAULT:
            return 90.0f;

            case INDEX_SWORD_NICE_SHOT:
            return 90.0f;

            case INDEX_SWORD_BLADE:
            return 90.0f;

            case INDEX_SWORD_CAHRLES:
            return 90.0f;

            case INDEX_SWORD_BANG:
            return 135.0f;

            case INDEX_SWORD_APORIA:
            return 135.0f;

            case INDEX_SWORD_FLOWER:
            return 120.0f;

            case INDEX_SWORD_HAMMER:
            return 135.0f;

            case INDEX_SWORD_ROSE:
            return 120.0f;

            case INDEX_SWORD_GOOD:
            return 100.0f;

            case INDEX_SWORD_CROSSWALK:
            return 130.0f;

            case INDEX_SWORD_DELECIOUS:
            return 130.0f;

            case INDEX_SWORD_FALME:
            return 150.0f;

            case INDEX_SWORD_AQUA:
            return 150.0f;

            case INDEX_SWORD_LIGHT:
            return 150.0f;

            case INDEX_SWORD_DARK:
            return 150.0f;

            case INDEX_SWORD_PINK:
            return 150.0f;

            case INDEX_SWORD_SHURIKEN:
            return 150.0f;

            case INDEX_SWORD_GHOST:
            return 150.0f;

            case INDEX_SWORD_WIND:
            return 150.0f;

            case INDEX_SWORD_HEALTH:
            return 150.0f;

            case INDEX_SWORD_ATTACK:
            return 150.0f;

            case INDEX_SWORD_IZANAMI:
            return 160.0f;

            case INDEX_SWORD_SUNWUKONG:
            return 150.0f;

            case INDEX_SWORD_SAIN:
            return 160.0f;

            case INDEX_SWORD_YINGYANG:
            return 160.0f;

            case INDEX_SWORD_IZANAGI:
            return 200.0f;

            case INDEX_SWORD_HANZO:
            return 200.0f;

            default:
            return 90.0f;
        }
    }

    public void setSwordAttack(bool enable)
    {
        if (enable)
        {
            hitBox.enabled = true;
        }
        else
        {
            hitBox.enabled = false;
        }
    }

    public void playAttackAnim()
    {
        // The sword is snapped to the samurai's position before the tween restarts from its from
        // angle.
        thisTrans.position = samuraiTrans.position;
        rotationAnim.ResetToBeginning();
        rotationAnim.PlayForward();
    }

    public void returnToHand()
    {
        // Restores the normal sprite, clears the swing rotation and puts the sword back at the
        // saved hand offset.
        spriteRenderer.sprite = normalSprite[currentSwordIndex];
        thisTrans.localRotation = Quaternion.identity;
        thisTrans.localPosition = onSamuraiHandPos;
    }

    List<Monster> hittedMonster = new List<Monster>();

    public void returnOriginScale()
    {
        // Starting a coroutine on an inactive GameObject fails in Unity, so the call is skipped
        // while hidden.
        if (gameObject.activeSelf)
        {
            StartCoroutine(returnOriginScaleSmoothly());
        }
    }

    IEnumerator returnOriginScaleSmoothly()
    {
        // Each frame moves the scale a fraction deltaTime*34 toward 0.5; at 60 fps that is about
        // 0.57 of the gap, and the loop stops once the remaining distance is under 0.03.
        float speed = 34.0f;
        Vector3 originScale = new Vector3(0.5f, 0.5f, 1);
        while (Vector3.Distance(thisTrans.localScale, originScale) >= 0.03f)
        {
            thisTrans.localScale = Vector3.Lerp(thisTrans.localScale, originScale, Time.deltaTime * speed);
            yield return null;
        }
    }

    public bool doSkillOn()
    {
        if (samuraiStatus.isSkillUsable())
            return true;
        else
            return false;
    }

    public void useSkill()
    {
        // FALME through SAIN use skills 0 to 9 in order, YINGYANG uses index 10 and HANZO index 11
        // (the values of the CROSSWALK and DELECIOUS constants), and any other sword activates
        // nothing.
        switch (currentSwordIndex)
        {
            case INDEX_SWORD_FALME:
                skills[0].SetActive(true);
                break;
            case INDEX_SWORD_AQUA:
                skills[1].SetActive(true);
                break;
            case INDEX_SWORD_LIGHT:
                skills[2].SetActive(true);
                break;
            case INDEX_SWORD_DARK:
                skills[3].SetActive(true);
                break;
            case INDEX_SWORD_PINK:
                skills[4].SetActive(true);
                break;
            case INDEX_SWORD_SHURIKEN:
                skills[5].SetActive(true);
                break;
            case INDEX_SWORD_GHOST:
                skills[6].SetActive(true);
                break;
            case INDEX_SWORD_WIND:
                skills[7].SetActive(true);
                break;
            case INDEX_SWORD_SUNWUKONG:
                skills[8].SetActive(true);
                break;
            case INDEX_SWORD_SAIN:
                skills[9].SetActive(true);
                break;
            case INDEX_SWORD_YINGYANG:
                skills[INDEX_SWORD_CROSSWALK].SetActive(true);
                break;
            case INDEX_SWORD_HANZO:
                skills[INDEX_SWORD_DELECIOUS].SetActive(true);
                break;
        }
    }

	public int getDamage()
	{
		// Example: damage 100 with power 1.5 returns 150, truncated toward zero.
		return (int)(power*damage);
	}

	/// <summary>
	/// Damage multiplier set outside this class; at 0, getDamage returns 0.
	/// </summary>
	public float power;

    public void onSkillEnd()
    {
        // Passes the end of a skill on to SamuraiStatus.
        samuraiStatus.onUseSkill();
    }
}
