/*
 * Moves its transform every frame in one of three modes: plain translation along direction, moving
 * straight to a fixed point (instant move), or chasing another transform (tracking). The public
 * setters switch modes through the isInstantMove and isTrackingTargetMove flags, and Invoke timers
 * either return to plain movement or start a delayed instant move. Without a GameManager it just
 * translates. Otherwise it moves only in the idle game state unless onlyRunGameIdle is off,
 * scaling by the TimeEffector when affectByTimeEffector is set.
 */
using UnityEngine;

public class Move : MonoBehaviour {
	private Transform thisTrans;
	public float speed;
	public Vector3 direction;
	public float flipSpeed;
	private const string FUNC_CHANGE_TO_NORMAL_MOVE = "changeToNormalMove";

	public float originSpeed;
	public bool headToTarget = true;
	public bool onlyRunGameIdle = true;

	/// <summary>
	/// Toggle for flipMoveSpeed: true means the next call switches speed to flipSpeed, false means
	/// it restores originSpeed.
	/// </summary>
	private bool isFlipToFlipSpeed = true;
	public float instantMoveSpeed;

	public bool isInstantMove;
	public bool isTrackingTargetMove;

	public EventDelegate onInstantMoveEnd;
	/// <summary>
	/// Distance under which an instant move counts as arrived.
	/// </summary>
	private float arrivedConstant = 0.01f;

	public bool affectByTimeEffector;

	private float cachedInstantMoveSpeed;
	private Vector3 instantMoveTarget;
	public float trackingMoveSpeed;
	private Transform trackingTargetTrans;

	void Awake(){
		thisTrans = transform;
		// Keeps the inspector speed so flipMoveSpeed and startMoveWithInitialSpeed can restore it.
		originSpeed = speed;
	}

	void Update(){
		move ();
	}

	public virtual void move() {
		if(GameManager.instance == null){
			thisTrans.Translate (this.direction * Time.deltaTime * speed);
		}
		else if(GameManager.instance.isGameStateIdle() || !onlyRunGameIdle){
			if(isInstantMove){
				if(affectByTimeEffector){
					thisTrans.position = Vector3.MoveTowards(thisTrans.position, instantMoveTarget, Time.deltaTime * instantMoveSpeed * TimeEffector.instance.TimeScale);
				}
				else{
					thisTrans.position = Vector3.MoveTowards(thisTrans.position, instantMoveTarget, Time.deltaTime * instantMoveSpeed);
				}

				if(onInstantMoveEnd != null){
					// Nothing here clears instant mode, so onInstantMoveEnd fires on every frame
					// the object stays within arrivedConstant of the target.
					if(Vector3.Distance(thisTrans.position, instantMoveTarget) < arrivedConstant){
						onInstantMoveEnd.Execute();
					}
				}
			}
			else if(isTrackingTargetMove && !trackingMoveSpeed.Equals(0f)){	
				if(trackingTargetTrans != null){
					if(affectByTimeEffector){
						thisTrans.position = Vector3.MoveTowards (thisTrans.position, trackingTargetTrans.position, Time.deltaTime * trackingMoveSpeed * TimeEffector.instance.TimeScale);
					}
					else{
						thisTrans.position = Vector3.MoveTowards (thisTrans.position, trackingTargetTrans.position, Time.deltaTime * trackingMoveSpeed);
					}


					if(headToTarget){
						// The negated vector points away from the target, so the object's down
						// side faces it; only x and y are used.
						thisTrans.up = -(new Vector2(trackingTargetTrans.position.x, trackingTargetTrans.position.y) - new Vector2(thisTrans.position.x, thisTrans.position.y));
					}
				}
			}
			else{
				if(affectByTimeEffector){
					this.thisTrans.Translate (this.direction * Time.deltaTime * speed * TimeEffector.instance.TimeScale);
				}
				else{
					thisTrans.Translate (this.direction * Time.deltaTime * speed);
				}
			}
		}
	}

	public void flipMoveSpeed(){
		if(isFlipToFlipSpeed){
			isFlipToFlipSpeed = false;
			this.speed = flipSpeed;
		}
		else{
			isFlipToFlipSpeed = true;
			speed = originSpeed;
		}
	}

	/// <summary>
	/// Example: moveInstantTarget(p, 2, 5) heads to p at 5 units per second and returns to plain
	/// movement after 2 seconds, replacing any pending return.
	/// </summary>
	public void moveInstantTarget(Vector3 target, float during, float speed){
		this.instantMoveTarget = target;
		this.instantMoveSpeed = speed;
		this.isInstantMove = true;
		this.isTrackingTargetMove = false;
		
		if(IsInvoking(FUNC_CHANGE_TO_NORMAL_MOVE)){
			CancelInvoke(FUNC_CHANGE_TO_NORMAL_MOVE);
		}
		
		Invoke (FUNC_CHANGE_TO_NORMAL_MOVE, during);
	}

	/// <summary>
	/// Without a duration the instant move lasts until another mode setter or stopMove, and any
	/// pending return is cancelled.
	/// </summary>
	public void moveInstantTarget(Vector3 target, float speed){
		this.instantMoveTarget = target;
		this.instantMoveSpeed = speed;
		this.isInstantMove = true;
		this.isTrackingTargetMove = false;
		CancelInvoke(FUNC_CHANGE_TO_NORMAL_MOVE);
	}

	public void moveInstantTargetAfter(Vector3 target, float speed, float sec){
		this.instantMoveTarget = target;
		// Speed stays zero until moveInstantInvoker runs after sec seconds, so the object holds
		// still in instant mode until then.
		this.instantMoveSpeed = 0;
		cachedInstantMoveSpeed = speed;
		this.isInstantMove = true;
		this.isTrackingTargetMove = false;
		
		CancelInvoke ("moveInstantInvoker");
		Invoke ("moveInstantInvoker", sec);
	}

	public void trackingTarget(Transform target, float speed){
		this.isInstantMove = false;
		this.isTrackingTargetMove = true;
		this.trackingTargetTrans = target;
		this.trackingMoveSpeed = speed;
		CancelInvoke(FUNC_CHANGE_TO_NORMAL_MOVE);
	}

	private void moveInstantInvoker(){
		instantMoveSpeed = cachedInstantMoveSpeed;
	}

	private void changeToNormalMove(){
		this.isInstantMove = false;
		this.isTrackingTargetMove = false;
	}

	public void stopMove(){
		instantMoveSpeed = 0;
		trackingMoveSpeed = 0;
		// With flipSpeed zeroed, a later flipMoveSpeed may set speed to zero;
		// startMoveWithInitialSpeed restores originSpeed.
		flipSpeed = 0;
		speed = 0;
		isInstantMove = false;
		isTrackingTargetMove = false;
		trackingMoveSpeed = 0;
		trackingTargetTrans = null;
		direction = Vector3.zero;
	}

	public void startMoveWithInitialSpeed(){
		speed = originSpeed;
	}

	public Transform getTargetTransform(){
		return trackingTargetTrans;
	}
}
