/*
 * In each frame with exactly one touch, turns the touch into a world point and runs onTouch if
 * Physics2D.OverlapPoint returns this object's BoxCollider2D. It fires again every frame the touch
 * stays on it.
 */
using UnityEngine;

public class TouchColliderChecker : MonoBehaviour {

	public EventDelegate onTouch;
	private BoxCollider2D boxColl;
	private Camera mainCamera;

	void Awake()
	{
		boxColl = this.GetComponent<BoxCollider2D> ();
		mainCamera = Camera.main;
	}

	void Update()
	{
		if (Input.touchCount.Equals (1))
		{
			Vector3 touchWorldPos = mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 wp = new Vector2(touchWorldPos .x, touchWorldPos .y);
			if (boxColl == Physics2D.OverlapPoint (wp)) 
			{
				onTouch.Execute ();
			}
		}
	}
}
