/*
 * Maps this UI object's position through the UI camera to the screen, then through the main camera
 * to the world. worldPos is computed once at Start; getWorldPosition recomputes it on each call.
 */
using UnityEngine;

public class UIWorldPos : MonoBehaviour {

	public Vector3 worldPos;
	public Camera uiCamera;

	void Start()
	{
		worldPos = Camera.main.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(transform.position));
	}

	public Vector3 getWorldPosition()
	{
		return Camera.main.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(transform.position));
	}
}
