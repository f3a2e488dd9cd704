/*
 * Turns a drag direction and strength from TouchPad into an aim: a target point opposite the drag,
 * clamped to the map, with a guide line and marker drawn. It also turns the player sprite, scales
 * the sword, trajectories and effect by strength, and sets the sword's power. directCamera zooms
 * the camera out with strength, and endDirectCamera shrinks it back over frames. drawTo and
 * strength are shared state: getMoveTargetPos, getStrength and isNearDrawingFromBoundary return
 * what the last drawGuideLine left.
 */
using UnityEngine;

/**
 * Manage TargetingSystem, LineRender 
 */
public class TargetingSystem : MonoBehaviour 
{
	public Samurai player;
	public Transform playerSpriteTrans;
	public LineRender guideLine;
	public GameObject guidePlayer;
	public GameObject guideTrajectory;
	public GameObject swordTrajectory;
	public Transform swordTrans;
	public Transform baldoEffectTrans;
	public Sword sword;

	private Camera mainCamera;
	private Transform playerTrans;
	private Transform guidePlayerTrans;
	private Transform guideTrajectoryTrans;
	private Transform swordTrajectoryTrans;
	private Vector2 drawTo;
	private Rect mapBoundary;
	private float strength;
	/// <summary>
	/// Drag range for the saved level; each derived scale uses it minus an offset (4, 5.5 or
	/// swordScaleAdjuster).
	/// </summary>
	private float swipeValue;
	private float swordScaleAdjuster;
	/// <summary>
	/// Size the camera returns to after a zoom.
	/// </summary>
	private const float CAMERA_ORIGINAL_SIZE = 12f;

	public delegate void OnStrengthChange(float strength);
	public OnStrengthChange onStrengthChange;

	void Awake()
	{
		int rangeLevel = PrefManager.instance.getIntValue("dragRangeLevel");
		swipeValue = LevelDesign.getDragRange(rangeLevel);

		playerTrans = player.transform;
		guidePlayerTrans = guidePlayer.transform;
		guideTrajectoryTrans = guideTrajectory.transform;
		swordTrajectoryTrans = swordTrajectory.transform;

		// A 26 by 36 rect centred on the origin, so x spans -13 to 13 and y spans -18 to 18.
		mapBoundary = new Rect();
		mapBoundary.width = 26;
		mapBoundary.height = 36;
		mapBoundary.center = Vector2.zero;

		mainCamera = Camera.main;
		setSwordScaleAdjuster();
	}

	/// <summary>
	/// Maps the saved sword index 0 to 27 to an offset that changeSwordScale subtracts from
	/// swipeValue; any other index leaves the field at its default 0.
	/// </summary>
	private void setSwordScaleAdjuster() 
	{
		int swordType = PrefManager.instance.getIntValue("currentSword");

		switch(swordType) {
			case 0: swordScaleAdjuster = 6.2f; break;
			case 1: swordScaleAdjuster = 6.4f; break;
			case 2: swordScaleAdjuster = 6.4f; break;
			case 3: swordScaleAdjuster = 6.6f; break;
			case 4: swordScaleAdjuster = 6.5f; break;
			case 5: swordScaleAdjuster = 6.5f; break;
			case 6: swordScaleAdjuster = 6.6f; break;
			case 7: swordScaleAdjuster = 6.6f; break;
			case 8: swordScaleAdjuster = 6.6f; break;
			case 9: swordScaleAdjuster = 6.6f; break;
			case 10: swordScaleAdjuster = 6.6f; break;
			case 11: swordScaleAdjuster = 6.6f; break;
			case 12: swordScaleAdjuster = 6.8f; break;
			case 13: swordScaleAdjuster = 6.9f; break;
			case 14: swordScaleAdjuster = 6.9f; break;
			case 15: swordScaleAdjuster = 6.9f; break;
			case 16: swordScaleAdjuster = 6.9f; break;
			case 17: swordScaleAdjuster = 6.9f; break;
			case 18: swordScaleAdjuster = 6.9f; break;
			case 19: swordScaleAdjuster = 6.9f; break;
			case 20: swordScaleAdjuster = 6.9f; break;
			case 21: swordScaleAdjuster = 6.9f; break;
			case 22: swordScaleAdjuster = 6.9f; break;
			case 23: swordScaleAdjuster = 6.9f; break;
			case 24: swordScaleAdjuster = 6.9f; break;
			case 25: swordScaleAdjuster = 6.9f; break;
			case 26: swordScaleAdjuster = 6.9f; break;
			case 27: swordScaleAdjuster = 7.1f; break;
		}
	}

	public void drawGuideLine(Vector2 diretion, float touchStrength)
	{
		// No aiming once the player is dead or has won.
		if (player.isDead || player.isWin)
			return;
		
		// Must run first: it sets drawTo and strength, which every later step reads.
		drawLineAndSetPower(diretion, touchStrength);
		showGuidePlayer();
		playerHeadToAttackDirection();
		changeSwordScale();
		changeTrajectoryScale();
		changeBaldoEffectScale();
		swordTrajectory.SetActive(false);
		if(onStrengthChange != null)
			onStrengthChange(touchStrength);
	}

	private void drawLineAndSetPower(Vector2 diretion, float touchStrength)
	{
		// posInGameBoundary may overwrite this when it has to clamp the target.
		strength = touchStrength;

		drawTo = playerTrans.position;
		// The target lies opposite the drag. Example: player at origin, direction (1,0), strength
		// 0.5, swipeValue 10 gives drawTo (-3,0).
		drawTo.x += (-diretion.x  * touchStrength * (swipeValue-4));
		drawTo.y += ( -diretion.y * touchStrength * (swipeValue-4));
		drawTo = posInGameBoundary(drawTo);
		guideLine.draw(playerTrans.position, drawTo);

		// Power is the real distance divided by 5, and distances under 1.8 shrink to a tenth. A
		// distance of 3 gives power 0.6; 1.5 gives 0.15, so power 0.03.
		float realSwipeValue = 5 - 0; 
		float realStrength = Vector2.Distance(this.playerTrans.position, drawTo);
		if (realStrength < 1.8f)
			realStrength *= 0.1f;
		sword.power = realStrength / realSwipeValue; 
	}

	/// <summary>
	/// An out-of-range coordinate is scaled by bound/value, which lands it exactly on the bound: x
	/// = 20 gives ratio 13/20, so x = 13. The other coordinate is kept, so the direction can shift.
	/// Strength then becomes the distance from the player divided by 9. x and y are checked
	/// separately, so both can be clamped.
	/// </summary>
	private Vector2 posInGameBoundary(Vector2 src)
	{
		Vector2 result = src;

		int length = 9;

		if (src.x > mapBoundary.xMax)
		{
			float ratio = mapBoundary.xMax / src.x;
			result.x = result.x * ratio;
			strength = Vector2.Distance(playerTrans.position, result) / length;
		}
		else if (src.x < mapBoundary.xMin)
		{
			float ratio = mapBoundary.xMin / src.x;
			result.x = result.x * ratio;
			strength = Vector2.Distance(playerTrans.position, result) / length;
		}
		if (src.y > mapBoundary.yMax)
		{
			float ratio = mapBoundary.yMax / src.y;
			result.y = result.y * ratio;
			strength = Vector2.Distance(playerTrans.position, result) / length;
		}
		else if (src.y < mapBoundary.yMin)
		{
			float ratio = mapBoundary.yMin / src.y;
			result.y = result.y * ratio;
			strength = Vector2.Distance(playerTrans.position, result) / length;
		}
		return result;
	}

	private void showGuidePlayer()
	{
		guidePlayerTrans.position = drawTo;
		guidePlayer.SetActive(true);
		// player minus drawTo, so the marker's up axis points back at the player.
		guidePlayerTrans.up = -(drawTo - new Vector2(playerTrans.position.x, playerTrans.position.y));
	}

	private void playerHeadToAttackDirection()
	{
		playerSpriteTrans.up = -(drawTo - new Vector2(playerTrans.position.x, playerTrans.position.y));
	}

	private void changeSwordScale()
	{
		float realSwipeValue = swipeValue - swordScaleAdjuster; 

		// Example: swipeValue 10, adjuster 6.2, strength 0.5 gives 0.5 × 3.8 × 0.5 = 0.95 on x and
		// y.
		swordTrans.localScale = new Vector3(0.5f * (realSwipeValue*strength), 0.5f * (realSwipeValue*strength), 1);
	}

	private void changeTrajectoryScale()
	{
		float realSwipeValue = swipeValue - 5.5f; 
		guideTrajectoryTrans.localScale = new Vector3(realSwipeValue * strength, realSwipeValue * strength, 1);
		swordTrajectoryTrans.localScale = new Vector3(realSwipeValue * strength, realSwipeValue * strength, 1);
	}

	private void changeBaldoEffectScale()
	{
		float realSize = 4f; 
		baldoEffectTrans.localScale = new Vector3(realSize * strength, realSize * strength, 1);
	}

	public void endGuideLine()
	{
		guideLine.endDraw();
		guidePlayer.SetActive(false);
	}

	/// <summary>
	/// True when the target is within 0.02 units of the player; TouchPad then cancels the attack.
	/// </summary>
	public bool isNearDrawingFromBoundary()
	{
		float distFromPlayer = Vector2.Distance(playerTrans.position, drawTo);
		float nearDistance = 0.02f;
		if (distFromPlayer < nearDistance)
			return true;
		return false;
	}
		
	public Vector2 getMoveTargetPos()
	{
		return drawTo;
	}

	public void directCamera(Vector2 diretion, float touchStrength)
	{
		// Example: strength 0.7 and swipeValue 10 give size 12 + 0.5 × 6 = 15.
		touchStrength -= 0.2f;

		mainCamera.orthographicSize = CAMERA_ORIGINAL_SIZE + (touchStrength * (swipeValue-4));
	}

	public void endDirectCamera()
	{
		StartCoroutine(returnMainCameraSize());
	}

	System.Collections.IEnumerator returnMainCameraSize()
	{
		// Shrinks by 0.9 per frame and stops at exactly 12; a size already at or below 12 is left
		// as is.
		while(mainCamera.orthographicSize > CAMERA_ORIGINAL_SIZE)
		{
			mainCamera.orthographicSize -= 0.9f;
			if (mainCamera.orthographicSize < CAMERA_ORIGINAL_SIZE)
				mainCamera.orthographicSize = CAMERA_ORIGINAL_SIZE;
			yield return null;
		}
	}

	public float getStrength()
	{
		return strength;
	}

	public void resetSwordScale()
	{
		swordTrans.localScale = new Vector3(0.5f, 0.5f, 1);
	}
}
