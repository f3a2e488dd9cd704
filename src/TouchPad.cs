/*
 * A virtual joystick. Pointer down claims one pointer id. Drag moves the knob inside a radius of
 * 430 and passes direction and strength to TargetingSystem. Release either cancels, for a tap or a
 * target near the player, or calls player.moveAndAttack. isCommandEnd stops new gestures while a
 * command runs; after an attack, only onSheildSkillEnd or a Reset with the UI on sets it back in
 * this file. With isUIOn set, every handler resets instead of acting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
	public Samurai player;
	public TargetingSystem targetingSystem;

	private Canvas rootCanvas;
	private UnityEngine.UI.Image centerCircle;
	private UnityEngine.UI.Image outCircle;
	private float radius;
	private const float MIN_STRENGTH = 0.25f;
	/// <summary>
	/// -99 means no pointer is held.
	/// </summary>
	private int touchID = -99;
	private float resultDist;
	/// <summary>
	/// Stays true until a drag reaches MIN_STRENGTH; a release while true counts as a tap.
	/// </summary>
	private bool isClick = true;
	public bool isCommandEnd = true;
	public bool isUIOn;
	public Vector3 ControlVector { get; private set; }
	public Vector3 ControlNormalizeVector{ get; private set; }
	public float ControlStrength { get; private set; }

	void Awake()
	{
		rootCanvas = GetComponentInParent<Canvas>();
		centerCircle = transform.Find("CenterCircle").GetComponent<UnityEngine.UI.Image>();
		outCircle = transform.Find("OutCircle").GetComponent<UnityEngine.UI.Image>();
		radius = 430;
		isCommandEnd = true;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (player.isDead || player.isWin)
			return;
		
		if (isUIOn)
		{
			Reset();
			return;
		}
		else if (touchID != -99)
			return;
		else if (!isCommandEnd)
			return;

		isCommandEnd = false;
		isClick = true;
		touchID = eventData.pointerId;
		SetInCircle(eventData.position);
		
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (player.isDead || player.isWin)
			return;

		if (isUIOn)
		{
			Reset();
			return;
		}
		else if (touchID != eventData.pointerId)
			return;
		else if (isCommandEnd)
		{
			return;
		}
		isClick = false;
		SetInCircle(eventData.position);
		// Below 0.25 the drag counts as a tap again and the guide is hidden.
		if (ControlStrength < MIN_STRENGTH) {
			isClick = true;
			targetingSystem.endGuideLine();
		}
		else {
			if (ControlStrength < MIN_STRENGTH) 
				ControlStrength = MIN_STRENGTH;

			// The direction is in pad space; TargetingSystem aims opposite to it.
			targetingSystem.drawGuideLine(ControlNormalizeVector, ControlStrength);
			targetingSystem.directCamera(ControlNormalizeVector, ControlStrength);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (player.isDead || player.isWin)
			return;
		
		if (isUIOn)
		{
			Reset();
			return;
		}
		else if (touchID != eventData.pointerId)
			return;
		else if (isCommandEnd)
			return;
		
		// Tap: ends the command without attacking and puts the sword back to base scale.
		if (isClick)
		{
			isCommandEnd = true;
			isClick = false;
			targetingSystem.resetSwordScale();
			Reset();
			return;
		}
		
		// Attacks only if the target is more than 0.02 units from the player.
		if(!targetingSystem.isNearDrawingFromBoundary())
		{
			player.moveAndAttack();
			targetingSystem.endGuideLine();
			targetingSystem.endDirectCamera();
		}

		else
		{
			targetingSystem.endGuideLine();
			targetingSystem.endDirectCamera();
			isCommandEnd = true;
			isClick = false;
		}
		
		Reset();
	}
	
	public void Reset() {
		// Ends the guide and camera zoom only when the UI came on during a held pointer; it always
		// clears the pointer, the knob and the control values.
		if (isUIOn && touchID != -99)
		{
			targetingSystem.endGuideLine();
			targetingSystem.endDirectCamera();
			isCommandEnd = true;
		}
		touchID = -99;
		outCircle.transform.localPosition = Vector3.zero;

		ControlVector = Vector2.zero;
		ControlNormalizeVector = Vector2.zero;
		ControlStrength = 0f;
	}


	/// <summary>
	/// Converts the screen point to pad-local space, with no camera for an overlay canvas. Past the
	/// radius the vector is cut to unit length and strength is 1. Inside it, local (215,0) gives
	/// ControlVector (0.5,0), normalized (1,0) and strength 0.5. If the conversion fails, the last
	/// values stay.
	/// </summary>
	void SetInCircle(Vector2 screenPos) {

		Vector2 localVec = Vector2.zero;
		bool isSuccess = RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, screenPos, 
			rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : rootCanvas.worldCamera, out localVec);

		if (isSuccess) {
			resultDist = localVec.magnitude;
					
			if (resultDist > radius) {
				localVec.Normalize();
				ControlVector = localVec;
				ControlNormalizeVector = localVec;
				localVec *= radius;
				ControlStrength = 1;
			}
			else 	{
				ControlVector = localVec / radius;
				ControlNormalizeVector = localVec.normalized;
				ControlStrength = resultDist / radius;
			}
			outCircle.transform.localPosition = localVec;
		}
		
	}

	public void onSheildSkillEnd()
	{
	   isCommandEnd = true;
	}
}
