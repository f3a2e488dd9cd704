/*
 * Drives one pooled enemy. On each enable, its health and speed are reset from its type and its
 * attack from the saved stage. It also returns to the Collision layer and the live sorting order,
 * and a coroutine then toggles its collider and rigidbody every 0.05 seconds. onSpwanEnd starts
 * movement on the Move component. Hits lower health until dead shows a spark, reports the kill,
 * sends the body off at speed 25 and deactivates it 0.6 seconds later. knockback pushes it within
 * the map rectangle, and onKnockbackEnd restores its facing and movement flags.
 */
using UnityEngine;
using System.Collections;

public class Monster : MonoBehaviour,IDamagable, IBoundaryTouchable {

	public MonsterType type; // edit on unity
	public long health; // edit on unity
	public float speed; // edit on unity
	public SpriteRenderer sprite; // edit on unity
	/// <summary>
	/// Any inspector value is replaced in Awake by a delegate that names onKnockbackEnd on this
	/// object; knockback hands it to Move.
	/// </summary>
	public EventDelegate knockbackEvent; // edit on unity

	protected Samurai player;
	protected Transform playerTrans;
	protected Transform thisTrans;
	protected Move move;
	public RotateAnim rotateAnim; // edit on unity
	protected EZObjectPools.EZObjectPool sparkPool;
	protected HitDisplayer hitDisplayer;

	protected Collider2D hitBox;
	protected Rigidbody2D myRigidbody;


	/// <summary>
	/// Seconds that dead waits before returnToPool; disappear and onTouchBoundary deactivate
	/// without this wait.
	/// </summary>
	protected float returnToPoolSec = 0.6f;
	/// <summary>
	/// One cached instance is yielded on every pass of checkNeedCollider, so the loop needs no new
	/// wait object per iteration.
	/// </summary>
	protected WaitForSeconds wait = new WaitForSeconds(0.05f);

	/// <summary>
	/// Built in Awake as a 26 by 36 rect centred on the origin, so it spans x from -13 to 13 and y
	/// from -18 to 18.
	/// </summary>
	protected Rect mapBoundary;

	protected int collisionLayer;
	protected int defaultLayer;

	public long damage = 1;

	/// <summary>
	/// A higher sortingOrder draws on top, so live monsters at 12 cover dead or leaving ones at 7.
	/// </summary>
	public const int VALUE_ORDER_IN_LAYER_IDLE = 12;
	public const int VALUE_ORDER_IN_LAYER_DEAD = 7;

	/// <summary>
	/// Facing saved when knockback starts and put back by onKnockbackEnd.
	/// </summary>
	protected Vector2 beforeKnockBack;

	// Use this for initialization
	protected virtual void Awake() {

		thisTrans = transform;
		move = GetComponent<Move> ();

		collisionLayer = LayerMask.NameToLayer("Collision");
		defaultLayer = LayerMask.NameToLayer("Default");

		knockbackEvent = new EventDelegate (this,"onKnockbackEnd");

		mapBoundary = new Rect();
		mapBoundary.width = 26.0f;
		mapBoundary.height = 36.0f;
		mapBoundary.center = Vector2.zero;

		// Awake runs before OnEnable, so the player, spark pool and hit label found here are ready
		// when checkNeedCollider and dead first use them.
		resetRef ();
		hitBox = GetComponent<Collider2D>();
		myRigidbody = GetComponent<Rigidbody2D>();
	}


	protected virtual void OnEnable(){
		// Recomputed on every enable, so a pooled monster picks up the current stage's attack and
		// its type's stats.
		resetSpec ();		

		stopMove();

		gameObject.layer = collisionLayer;
		//order in layer
		sprite.sortingOrder = VALUE_ORDER_IN_LAYER_IDLE;

		// Unity stops a GameObject's coroutines when it is deactivated, so each enable starts
		// exactly one fresh loop.
		StartCoroutine (checkNeedCollider());
	}

	/// <summary>
	/// Within 7 units of the player, the hitbox is enabled and the body woken; beyond that it is
	/// disabled and put to sleep, unless the position checks below turn it back on.
	/// </summary>
	IEnumerator checkNeedCollider(){
		while (true) {
			//check distance
			if (Vector2.Distance (playerTrans.position, thisTrans.position) > 7.0f) {
				if (hitBox.enabled.Equals (true)) {
					hitBox.enabled = false;
				}
				//sleep
				myRigidbody.Sleep ();
			}
			else{
				if (hitBox.enabled.Equals (false)) {
					hitBox.enabled = true;
				}
				//wakeup
				myRigidbody.WakeUp ();
			}


			// Outside y of plus or minus 18 or x of plus or minus 15, the collider and body are
			// forced on even when far away. For example, at (16, 0) with the player at the origin,
			// distance 16 first disables the hitbox, then the x check re-enables it.
			if (thisTrans.position.y > 18.0f) {
				if (hitBox.enabled.Equals (false)) {
					hitBox.enabled = true;
				}
				myRigidbody.WakeUp ();
			} else if (thisTrans.position.y < -18.0f) {
				if (hitBox.enabled.Equals (false)) {
					hitBox.enabled = true;
				}
				myRigidbody.WakeUp ();
			}

			if (thisTrans.position.x > 15.0f) {
				if (hitBox.enabled.Equals (false)) {
					hitBox.enabled = true;
				}
				myRigidbody.WakeUp ();
			} else if (thisTrans.position.x < -15.0f) {
				if (hitBox.enabled.Equals (false)) {
					hitBox.enabled = true;
				}
				myRigidbody.WakeUp ();
			}
			yield return wait;
		}
	}

	/// <summary>
	/// resetSpec runs again so health and speed match the newly assigned type.
	/// </summary>
	public void setTypeAndSprite(MonsterType type,Sprite sprite){
		this.type = type;
		this.sprite.sprite = sprite;

		resetSpec ();
	}

	/// <summary>
	/// Tracking types follow playerTrans at their speed; the others get direction up and their
	/// speed.
	/// </summary>
	public virtual void onSpwanEnd(){
		if (isTrackingType ()) {
			//tracking start
			move.trackingTarget (playerTrans, speed);
		}
        else
        {
            move.direction = Vector2.up;
            move.speed = speed;
        }
	}
		

	/// <summary>
	/// Tracking variants share the health and speed of their straight counterparts; a type missing
	/// from the switch keeps whatever values it had before.
	/// </summary>
	protected void resetSpec(){

		//damage
		int stage = PrefManager.instance.getIntValue("currStage");
		damage = LevelDesign.getEnemyAttack(stage);


		switch (type) {
		case MonsterType.NORMAL:
			health = 1;
			speed = 10.0f;
			break;
		case MonsterType.SPEED:
			health = 1;
			speed = 19.0f;
			break;
		case MonsterType.TANK:
			health = 2;
			speed = 8.0f;
			break;
		case MonsterType.TRACKING_NORMAL:
			health = 1;
			speed = 10.0f;
			break;
		case MonsterType.TRACKING_SPEED:
			health = 1;
			speed = 19.0f;
			break;
		case MonsterType.TRACKING_TANK:
			health = 2;
			speed = 8.0f;
			break;
		}
	}

	bool isTrackingType(){
		if (type.Equals (MonsterType.TRACKING_NORMAL)) {
			return true;
		}

		if (type.Equals (MonsterType.TRACKING_SPEED)) {
			return true;
		}

		if (type.Equals (MonsterType.TRACKING_TANK)) {
			return true;
		}
		return false;
	}

	protected virtual void resetRef(){
		var go = GameObject.FindGameObjectWithTag ("Player");
		player = go.GetComponent<Samurai>();
		playerTrans = go.transform;
		rotateAnim = GetComponentInChildren<RotateAnim> ();
		sparkPool = GameObject.FindGameObjectWithTag("SparkMaker").GetComponent<EZObjectPools.EZObjectPool> ();
		hitDisplayer = GameObject.FindGameObjectWithTag("HitLabel").GetComponent<HitDisplayer> ();
	}


	/// <summary>
	/// Only these types have their RotateAnim flag turned off during death and knockback and turned
	/// back on afterwards.
	/// </summary>
	protected bool isStraightType(){
		if (type.Equals (MonsterType.NORMAL) ||
		    type.Equals (MonsterType.SPEED) ||
		    type.Equals (MonsterType.TANK)) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// For example, a TANK starts at 2: a hit of 1 leaves 1, and a second hit reaches 0 and calls
	/// dead.
	/// </summary>
	public virtual void onHitted (long damage){
		health -= damage;
		if (health <= 0) {
			dead ();
		}
	}


	/// <summary>
	/// The layer switches from Collision to Default, and the sorting order drops before the death
	/// flight starts.
	/// </summary>
	protected virtual void dead (){
		stopMove ();

		//dead spark
		GameObject spark;
		sparkPool.TryGetNextObject (thisTrans.position, Quaternion.identity, out spark);


		hitDisplayer.reportKill ();

		//order in layer
		sprite.sortingOrder = VALUE_ORDER_IN_LAYER_DEAD;
		gameObject.layer = defaultLayer;

		// The object stays active during the delay, so playDeadAnim's movement can run until
		// returnToPool deactivates it.
		Invoker.InvokeDelayed (returnToPool, returnToPoolSec);

		move.isTrackingTargetMove = false;

		playDeadAnim ();
	}


	/// <summary>
	/// Same cleanup as dead but without spark, kill report or flight, deactivating immediately.
	/// </summary>
	public virtual void disappear(){
		stopMove ();
		//order in layer
		sprite.sortingOrder = VALUE_ORDER_IN_LAYER_DEAD;
		gameObject.layer = defaultLayer;
		move.isTrackingTargetMove = false;
		returnToPool ();

	}

	public void onTouchBoundary(){
		stopMove ();
		//order in layer
		sprite.sortingOrder = VALUE_ORDER_IN_LAYER_DEAD;
		gameObject.layer = defaultLayer;
		move.isTrackingTargetMove = false;
		returnToPool ();
	}


	protected virtual void playDeadAnim (){
		headToPlayerDirection ();
		Vector2 headDir = thisTrans.up;

		// Rotation is reset after the heading is read, so the sprite turns upright while the
		// movement keeps headDir.
		thisTrans.localRotation = Quaternion.identity;


		//죽고 나가는동안 추적 끄기
		move.onlyRunGameIdle = false;
		move.speed = 25.0f;
		move.direction = headDir;
		move.move ();

		if (isStraightType ()) {
			rotateAnim.onlyRunGameIdle = false;
		}
	}

	protected virtual void headToPlayerDirection(){
		Vector2 playerPos = playerTrans.position;
		TanUtil.headTo2D (thisTrans, playerPos);
	}

	/// <summary>
	/// The idle-only flags are restored before deactivation, so the next spawn starts in the same
	/// state as a fresh one.
	/// </summary>
	protected virtual void returnToPool(){
		move.stopMove ();

		//move, rotate restore
		move.onlyRunGameIdle = true;

		if (isStraightType ()) {
			rotateAnim.onlyRunGameIdle = true;
		}

		gameObject.SetActive (false);	

	}

	protected virtual void stopMove(){
		move.stopMove ();
	}


	public void playAttackAnim(){
	}


	/// <summary>
	/// The target is 6 units along the facing that headToPlayerDirection sets, clamped to
	/// mapBoundary and reached at speed 20.
	/// </summary>
	public virtual void knockback(){
		beforeKnockBack = thisTrans.up;

		headToPlayerDirection (); 

		//actual knockback
		Vector2 currDir = thisTrans.up;


		Vector2 destPos = new Vector2 (thisTrans.position.x, 
			thisTrans.position.y) + (currDir * 6.0f);	

		thisTrans.localRotation = Quaternion.identity;

		move.onInstantMoveEnd = knockbackEvent;
		move.onlyRunGameIdle = false;
		move.moveInstantTarget (posToInScreenBoundary(destPos), 20.0f);


		if (isStraightType ()) {
			rotateAnim.onlyRunGameIdle = false;
		}
	}

	/// <summary>
	/// Clamps each axis separately, so (15, -20) becomes (13, -18) and (5, 2) is returned
	/// unchanged.
	/// </summary>
	protected Vector2 posToInScreenBoundary(Vector2 originPos){
		Vector2 correctPos = originPos;
		if (originPos.x > mapBoundary.xMax) {
			correctPos.x = mapBoundary.xMax;
		}

		else if (originPos.x < mapBoundary.xMin) {
			correctPos.x = mapBoundary.xMin;
		}

		if (originPos.y > mapBoundary.yMax) {
			correctPos.y = mapBoundary.yMax;
		}

		else if (originPos.y < mapBoundary.yMin) {
			correctPos.y = mapBoundary.yMin;
		}

		return correctPos;
	}

	/// <summary>
	/// Puts back the facing saved by knockback, re-enables idle-only movement, clears the
	/// instant-move flag and turns tracking movement back on.
	/// </summary>
	public virtual void onKnockbackEnd(){

		//restore commit
		thisTrans.up = beforeKnockBack;
		//맵밖으로 나가는 중일 수 있으니 Speed를 넉백에선 안건드린다.
		move.onlyRunGameIdle = true;
		if (isStraightType ()) {
			rotateAnim.onlyRunGameIdle = true;
		}


		move.isInstantMove = false;
		move.isTrackingTargetMove =true;
	}

	public virtual void OnDisable(){
	}

}
