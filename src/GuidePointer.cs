/*
 * Shows an off-screen indicator: Awake captures a padded world boundary and the camera's
 * orthographic size, and after startGuide a coroutine keeps the sprite on that boundary aimed at
 * the target, hiding it while the target is in view.
 */
using UnityEngine;
using System.Collections;

public class GuidePointer : MonoBehaviour {

	public float topPadding;
	public float bottomPadding;
	public float rightPadding;
	public float leftPadding;
	public SpriteRenderer pointerSprite;
	private Transform mainCameraTrans;
	Transform targetTrans;
	Transform thisTrans;
	Vector2 fixedCenter;

	Rect originCameraRect;
	Rect cameraRect;
	Rect disalbeRect;
	
	float originOrthographicSize;
	Camera mainCamera;
	
	void Awake(){
		mainCamera = Camera.main;
		mainCameraTrans = mainCamera.transform;
		originOrthographicSize = mainCamera.orthographicSize;
		originCameraRect = TanUtil.getWorldBoundary (topPadding, bottomPadding, rightPadding, leftPadding);
		fixedCenter = originCameraRect.center;
		pointerSprite = GetComponent<SpriteRenderer> ();
		thisTrans = transform;
	}

	public void startGuide(Transform target){
		targetTrans = target;
		StartCoroutine (guide ());
	}


	IEnumerator guide(){
		while (true) {
			originCameraRect.center = TanUtil.vector2 (mainCameraTrans.position) + fixedCenter;
			// Tracks zoom, e.g. a starting size of 5 now at 7.5 gives 1.5.
			float scale = mainCamera.orthographicSize / originOrthographicSize;
			cameraRect = TanUtil.scaleRect (scale,  scale, originCameraRect);
			// Passes a 1.1 factor for the rect used in the visibility test, separate from the rect
			// where the pointer is placed.
			disalbeRect = TanUtil.scaleRect (1.1f, 1.1f, cameraRect);
			if (!disalbeRect.Contains (targetTrans.position)) {
				thisTrans.up = TanUtil.tailTo2DVector(mainCameraTrans, targetTrans.position);
				thisTrans.position = TanUtil.getInBoundaryVector (targetTrans.position, cameraRect);
				pointerSprite.enabled = true;
			} else {
				pointerSprite.enabled = false;
			}
			// The loop has no exit, so it runs until the GameObject is deactivated or destroyed;
			// each startGuide call starts another one.
			yield return null;
		}
	}
	
}
