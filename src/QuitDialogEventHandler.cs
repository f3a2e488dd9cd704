/*
 * Quit dialog handlers that run optional hooks: onBeforeQuit just before Application.Quit, and
 * onCancel after hiding the dialog.
 */
using UnityEngine;

public class QuitDialogEventHandler : MonoBehaviour {

	public DialogManager dialogManager;

	public EventDelegate onBeforeQuit;
	public EventDelegate onCancel;
	
	public void quitGame(){
		if (onBeforeQuit != null) {
			onBeforeQuit.Execute();		
		}
		Application.Quit ();
	}
	
	public void cancel(){
		dialogManager.hide ();
		if (onCancel != null) {
			onCancel.Execute ();		
		}
	}
}
