using UnityEngine;

/// <summary>
/// The loading overlay, shown for a given time.
/// </summary>
public class Loading : MonoBehaviour {

	public void showWindow(float seconds){
		gameObject.SetActive (true);
		CancelInvoke ("hideWindow");
		Invoke ("hideWindow", seconds);
	}

	void hideWindow(){
		gameObject.SetActive (false);
	}
}
