using UnityEngine;

/// <summary>
/// The player. On a command it dashes to the target with the sword swinging; a ready skill fires
/// on that attack, and the turn ends on arrival. It loses health to what hits it and dies at zero.
/// </summary>
public class Samurai : MonoBehaviour, IDamagable {

	public bool isDead;
	public bool isWin;

	public TargetingSystem targetingSystem;
	public TouchPad touchPad;
	public TurnManager turnManager;
	public Sword sword;
	public SwordTrajectory swordTrajectory;
	public SamuraiStatus samuraiStatus;
	public Sheild sheild;
	public SlowMotionMaker slowMotionMaker;
	public AnimationCameraShaker cameraShaker;
	public Animator animator;
	public float dashSpeed = 30.0f;

	private Move move;
	private Transform thisTrans;
	private long currHealth;
	private bool isAttacking;
	private bool isDoubleAttack;
	private bool isGhost;
	private bool usedSkill;
	private Vector3 attackStartPos;

	void Awake(){
		thisTrans = transform;
		move = GetComponent<Move> ();
		animator.GetComponent<SpriteRenderer> ().sprite = CharacterData.instance.infos [PrefManager.instance.getIntValue ("currentCharacter")].sprite;
	}

	void Start(){
		currHealth = samuraiStatus.health;
	}

	public void moveAndAttack(){
		if (sword.doSkillOn ()) {
			usedSkill = true;
			sword.useSkill ();
		}
		dash (targetingSystem.getMoveTargetPos ());
	}

	private void dash(Vector3 target){
		isAttacking = true;
		attackStartPos = thisTrans.position;
		swordTrajectory.isAttacking = true;
		swordTrajectory.gameObject.SetActive (true);
		sword.setSwordAttack (true);
		sword.playAttackAnim ();
		animator.Play ("anim_player_attack");
		SoundManager.instance.playEffect ("baldo", false, false);
		move.onInstantMoveEnd = new EventDelegate (onArrive);
		move.moveInstantTarget (target, dashSpeed);
	}

	public void onArrive(){
		if (!isAttacking) {
			return;
		}
		move.stopMove ();
		swordTrajectory.gameObject.SetActive (false);
		if (isDoubleAttack) {
			isDoubleAttack = false;
			dash (attackStartPos);
			return;
		}
		isAttacking = false;
		swordTrajectory.isAttacking = false;
		sword.setSwordAttack (false);
		sword.returnToHand ();
		sword.returnOriginScale ();
		animator.Play ("anim_player_idle");
		if (usedSkill) {
			usedSkill = false;
			sword.onSkillEnd ();
		}
		isGhost = false;
		touchPad.isCommandEnd = true;
		turnManager.nextTurn ();
	}

	/// <summary>
	/// The attack slashes back to where it began before the turn ends.
	/// </summary>
	public void doubleAttack(){
		isDoubleAttack = true;
	}

	/// <summary>
	/// The staff reaches twice as far on this attack.
	/// </summary>
	public void sunwugongAttack(){
		Transform trajectory = swordTrajectory.transform;
		trajectory.localScale = trajectory.localScale * 2.0f;
	}

	/// <summary>
	/// Nothing hurts the samurai until the attack ends.
	/// </summary>
	public void onGhostSkillStart(){
		isGhost = true;
	}

	public void onHealed(float percent){
		currHealth = (long)Mathf.Min (samuraiStatus.health, currHealth + samuraiStatus.health * percent / 100.0f);
		samuraiStatus.updateHealth (currHealth);
	}

	public void win(){
		isWin = true;
		animator.Play ("anim_player_win");
		cameraShaker.shakeCamera ();
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.CompareTag ("Monster")) {
			Monster monster = other.GetComponent<Monster> ();
			if (monster.health > 0) {
				monster.disappear ();
				onHitted (monster.damage);
			}
		} else if (other.CompareTag ("Beast")) {
			Beast beast = other.transform.parent.GetComponent<Beast> ();
			if (beast.health > 0) {
				beast.attack ();
				onHitted (beast.damage);
			}
		} else if (other.GetComponent<EnemyTrajectory> () != null) {
			onHitted (other.GetComponent<EnemyTrajectory> ().damage);
		} else if (other.GetComponent<SwordAura> () != null) {
			onHitted (other.GetComponent<SwordAura> ().damage);
		}
	}

	public void onHitted(long damage){
		if (isDead || isWin || isGhost || sheild.block ()) {
			return;
		}
		currHealth = currHealth > damage ? currHealth - damage : 0;
		samuraiStatus.updateHealth (currHealth);
		SoundManager.instance.playEffect ("hit", false, false);
		if (currHealth <= 0) {
			die ();
		}
	}

	private void die(){
		isDead = true;
		slowMotionMaker.isPlayerDead = true;
		animator.Play ("anim_player_dead");
		Invoke ("showContinue", 1.0f);
	}

	/// <summary>
	/// One more chance: back with full health in the same stage.
	/// </summary>
	public void revive(){
		isDead = false;
		slowMotionMaker.isPlayerDead = false;
		animator.Play ("anim_player_idle");
		onHealed (100.0f);
	}

	private void showContinue(){
		WindowManager.instance.show (WindowManager.CONTINUE);
	}
}
