/*
 * Rate dialog handlers; goToRate runs its hook, opens the store page, then calls cancel, so
 * onCancel also runs after rating.
 */
using UnityEngine;

public class RateDialogEventHandler : MonoBehaviour {

	public DialogManager dialogManager;

	public EventDelegate onBeforeGoToRate;
	public EventDelegate onCancel;

	public void goToRate(){
		if (onBeforeGoToRate != null) {
			onBeforeGoToRate.Execute();
		}
		Application.OpenURL ("market://details?id=com.example.game");
		cancel ();
	}

	public void cancel(){
		dialogManager.hide ();
		if (onCancel != null) {
			onCancel.Execute ();
		}
	}
}
