/*
 * Shows or hides its own GameObject by making it active or inactive.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {

	public void show(){
		gameObject.SetActive (true);
	}

	public void hide(){
		gameObject.SetActive (false);
	}
}
