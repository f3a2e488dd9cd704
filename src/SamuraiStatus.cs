/*
 * Holds the player's health and skill charge and drives their UI bars. Awake reads the chosen
 * sword index and health level from PrefManager, computes max health with a 20 percent bonus for
 * some swords, and takes the charge interval from the sword table. Update eases both bars toward
 * currHealth and currSkill. For swords with a skill, onTick adds 0.02 per call; once the charge
 * passes attackInterval, the skill is booked for the next turn and effects and sword hooks start.
 * isSkillUsable is true only while the turn count equals that booked turn, and onUseSkill resets
 * the charge.
 */
using UnityEngine;

public class SamuraiStatus : MonoBehaviour, ITickable {
	public UISlider healthBar;
	public UILabel healthLabel;
	public UISlider skillBar;

	public long health;
	public TweenAlpha animHealthBar;
	public GameObject skillChargeEffect;
	public TweenAlpha skillChargeAnim;
	public TweenColor skillChargeSwordAnim;
	public SpriteRenderer swordSprite;
	public UISprite skillBarSprite;
	public SunwukongTrajectory sunwukongTrajectory;
	public HattoriTrajectory hanzoTrajectory;
	public GameObject lightning;

	public Sheild sheild;

	private TurnManager turnManager;
	private long currTurn;
	private bool isSkillReady;
	private float currHealth;
	private float skill;
	private float currSkill;
	/// <summary>
	/// -1 means no skill is booked; otherwise it holds the turn on which isSkillUsable returns
	/// true.
	/// </summary>
	private long skillTurn = -1;
	private bool isSkillSword;

	protected float tick;
	private int currentSwordIndex;

	public float attackInterval = 0.6f;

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

	void Awake() {
		// Requires a scene object named @TurnManager at Awake.
		turnManager = GameObject.Find("@TurnManager").GetComponent<TurnManager>();
		// Read once in Awake, so a sword change in prefs only takes effect when this component is
		// created again.
		isSkillSword = isSkillSwordFuc();
		setSpec();
	}

	private void setSpec(){
		currentSwordIndex = PrefManager.instance.getIntValue("currentSword");
		health = LevelDesign.getHealth(PrefManager.instance.getIntValue("healthLevel"));
		switch(currentSwordIndex){
		case INDEX_SWORD_HEALTH:
			// Example: base health 500 becomes 600 for these swords; the cast truncates, so 333
			// becomes 399.
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_IZANAMI:
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_SUNWUKONG:
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_SAIN:
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_YINGYANG:
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_IZANAGI:
			health = (int)(health * 1.2f);
			break;
		case INDEX_SWORD_HANZO:
			health = (int)(health * 1.2f);
			break;
		}

		currHealth = health;
		skill = 5f;
		currSkill = 0f;

		skillBar.value = 0f;
		healthLabel.text = "HP "+currHealth+" / "+health;
		// The sword's skillInterval replaces the inspector attackInterval, so the charge time
		// depends on the equipped sword.
		attackInterval = SwordItemInfo.instance.swords [currentSwordIndex].skillInterval;
	}

	public void updateHealth(long health) {
		currHealth = health;		
		healthLabel.text = "HP "+currHealth+" / "+this.health;
		animHealthBar.ResetToBeginning();
		animHealthBar.PlayForward();
	}

	public void updateSkill(float skill) {
		currSkill = skill;
	}

	void Update() {
		// Each frame the bar moves part of the way toward the ratio, so it eases instead of
		// jumping; health must be above zero for the ratio to be meaningful.
		healthBar.value = Mathf.Lerp(healthBar.value, currHealth / health, Time.deltaTime * 5f);
		skillBar.value = Mathf.Lerp(skillBar.value, currSkill, Time.deltaTime * 5f);
	}

	public virtual void onTick() {
		if(!isSkillSword){
			return;
		}
		
		if (!isSkillReady) {
			// Example: with attackInterval 0.6 the charge completes after about 30 ticks.
			tick += 0.02f;

			if (tick > attackInterval) {
				// Clamping makes the last updateSkill call pass exactly 1, a full bar.
				tick = attackInterval;
				isSkillReady = true;
				lightning.SetActive(true);

				ifSunwugongSkillOnThenChangeUI();
				ifSheildAbleThenCharge();

				// The skill becomes usable on the turn after the one in which it finished
				// charging.
				skillTurn = turnManager.getTurn() + 1;

				skillChargeEffect.SetActive(true);
				skillChargeAnim.ResetToBeginning();
				skillChargeAnim.PlayForward();
				skillChargeSwordAnim.ResetToBeginning();
				skillChargeSwordAnim.PlayForward();

				SoundManager.instance.playEffect("charge", false, false);
			}
			// Runs only while charging, so the bar goes from 0 to 1 and then stays until
			// onUseSkill.
			updateSkill(tick / attackInterval);
		}
	}

	/// <summary>
	/// The Sunwukong and Hanzo swords each tell their trajectory helper that the charge is
	/// complete.
	/// </summary>
	private void ifSunwugongSkillOnThenChangeUI(){
		if(currentSwordIndex.Equals(INDEX_SWORD_SUNWUKONG)){
			sunwukongTrajectory.onSkillStart();
		}
		if(currentSwordIndex.Equals(INDEX_SWORD_HANZO)){
			hanzoTrajectory.onSkillStart();
		}
	}

	private void ifSheildAbleThenCharge(){
		// Only the Izanami and Hanzo swords charge the shield.
		if(currentSwordIndex.Equals(INDEX_SWORD_IZANAMI) || currentSwordIndex.Equals(INDEX_SWORD_HANZO)){
			sheild.chargeSheildSkill();
		}
	}

	/// <summary>
	/// Reads the sword from prefs instead of currentSwordIndex, because Awake calls this before
	/// setSpec assigns that field.
	/// </summary>
	private bool isSkillSwordFuc(){
		bool belongs = false;

		switch(PrefManager.instance.getIntValue("currentSword")){
		case INDEX_SWORD_FALME:
			belongs = true;
			break;
		case INDEX_SWORD_AQUA:
			belongs = true;
			break;
		case INDEX_SWORD_LIGHT:
			belongs = true;
			break;
		case INDEX_SWORD_DARK:
			belongs = true;
			break;
		case INDEX_SWORD_PINK:
			belongs = true;
			break;
		case INDEX_SWORD_SHURIKEN:
			belongs = true;
			break;
		case INDEX_SWORD_GHOST:
			belongs = true;
			break;
		case INDEX_SWORD_WIND:
			belongs = true;
			break;
		case INDEX_SWORD_SUNWUKONG:
			belongs = true;
			break;
		case INDEX_SWORD_IZANAMI:
			belongs = true;
			break;
		case INDEX_SWORD_SAIN:
			belongs = true;
			break;
		case INDEX_SWORD_YINGYANG:
			belongs = true;
			break;
		case INDEX_SWORD_HANZO:
			belongs = true;
			break;
		}
		return belongs;
	}

	public void onUseSkill() {
		// Disabling the tweens stops the charge animations where they are, so the sword and bar
		// colors are reset to white by hand.
		skillChargeAnim.enabled = false;
		skillChargeSwordAnim.enabled = false;
		tick = 0f;
		isSkillReady = false;
		// Clearing skillTurn makes isSkillUsable false until the next full charge.
		skillTurn = -1;
		currSkill = 0;
		skillBar.value = 0;
		swordSprite.color = Color.white;
		skillBarSprite.color = Color.white;
		lightning.SetActive(false);
	}

	public bool isSkillUsable() {
		if (skillTurn.Equals(turnManager.getTurn())) {
			return true;
		}
		return false;
	}
}
