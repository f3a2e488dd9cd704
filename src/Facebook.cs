/*
 * Opens an external web page when its click handler runs.
 */
using UnityEngine;

public class Facebook : MonoBehaviour {

	public void onGoFacebookClick(){
		Application.OpenURL ("https://www.facebook.com/examplestudio");
	}

}
