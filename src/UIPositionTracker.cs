using UnityEngine;

/**
 * Attached at world object which you want to with UI position.
 * Sets the position of world object equal to position of UI 
 * (Detached next to UI) after finish of traking interval.
 */
public class UIPositionTracker : MonoBehaviour 
{
	public Transform targetUI;
	public Camera UICamera;
	public float trackingInterval = 0.1f;
	public Vector3 interpolation = Vector3.zero; 
	
	private TimeTicker timeTicker;
	private Transform thisTrans;
	private Camera mainCamera;

	void Start()
	{
		mainCamera = Camera.main;
		thisTrans = transform;
		timeTicker = gameObject.AddComponent<TimeTicker> ();
		timeTicker.onTick = new UnityEngine.Events.UnityEvent[1];
		timeTicker.onTick [0] = new UnityEngine.Events.UnityEvent ();
		timeTicker.onTick [0].AddListener (trackAndApplyPosition);
		timeTicker.TickInterval = trackingInterval;
		timeTicker.start ();
	}

	public void trackAndApplyPosition()
	{
		Vector3 screenPoint = UICamera.WorldToScreenPoint(targetUI.position);
		Vector3 worldPoint = mainCamera.ScreenToWorldPoint(screenPoint);

		thisTrans.position = new Vector3 (
			worldPoint.x + interpolation.x,
			worldPoint.y + interpolation.y, 
			worldPoint.z + interpolation.z);
	}


}
