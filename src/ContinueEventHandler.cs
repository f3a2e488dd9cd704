using UnityEngine;

public class ContinueEventHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void restartGame(){
		Application.LoadLevel (Application.loadedLevel);
	}
}
