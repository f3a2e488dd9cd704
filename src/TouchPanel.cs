/*
 * A full-area catcher that shows the TouchPad where a press lands and forwards that pointer's
 * down, drag and up events to it. The pad is hidden while no press is held. onUIOn and onUIOff
 * copy the UI flag to the pad, and with it set every handler resets.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchPanel : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler {

	private Canvas rootCanvas;
	public TouchPad touchPad;
	private int touchID = -99;
	private bool isUIOn;

	private void Awake () {
		rootCanvas = GetComponentInParent<Canvas>();
		// The pad starts hidden; being active marks a held press.
		touchPad.gameObject.SetActive(false);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Ignores presses while the pad is showing or a pointer is already claimed.
		if (touchPad.gameObject.activeSelf.Equals(true))
			return;
		else if (touchID != -99)
			return;

		if (isUIOn) {
			Reset();
			return;
		}

		touchID = eventData.pointerId;
		touchPad.gameObject.SetActive(true);

		Vector2 localVec = Vector2.zero;
		bool isSuccess = RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, eventData.position, 
			rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : rootCanvas.worldCamera, out localVec);

		if (isSuccess) {
			// Centres the pad on the finger, so the forwarded down event lands near the knob
			// centre with strength near zero.
			touchPad.transform.localPosition = localVec;
		}

		// Runs after activation and placement, so the pad handles the press at its new position.
		touchPad.OnPointerDown(eventData);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (touchPad.gameObject.activeSelf.Equals(false))
			return;

		if (isUIOn) {
			Reset();
			return;
		}

		if (touchID != eventData.pointerId)
			return;

		// The pad handles the release before Reset hides it.
		touchPad.OnPointerUp(eventData);
		Reset();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (touchPad.gameObject.activeSelf.Equals(false))
			return;

		if (isUIOn) {
			Reset();
			return;
		}

		if (touchID != eventData.pointerId)
			return;
		touchPad.OnDrag(eventData);
	}

	public void Reset() {
		touchID = -99;
		// Calls the pad's Reset only while it is active, then hides it.
		if (touchPad.gameObject.activeSelf)
			touchPad.Reset();
		touchPad.gameObject.SetActive(false);
	}

	public void onUIOn() {
		isUIOn = true;
		touchPad.isUIOn = true;
	}

	public void onUIOff() {
		isUIOn = false;
		touchPad.isUIOn = false;
	}
}
