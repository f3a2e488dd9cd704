/*
 * Runs the onPress delegate when Escape is held on Android, then blocks repeats for two seconds
 * until setExecutable clears isExecuting.
 */
using UnityEngine;

public class AndroidBackKeyHandler : MonoBehaviour {

	public EventDelegate onPress;

	bool isExecuting;
	const string FUNC_SET_EXECUTABLE = "setExecutable";
	void Update(){
		if (Application.platform.Equals (RuntimePlatform.Android)) {
			if(Input.GetKey (KeyCode.Escape) && !isExecuting){
				isExecuting = true;
				onPress.Execute();
				// Drops any pending reset so only one timer is running.
				if(IsInvoking(FUNC_SET_EXECUTABLE)){
					CancelInvoke(FUNC_SET_EXECUTABLE);
				}
				Invoke (FUNC_SET_EXECUTABLE, 2.0f);
			}
		}
	}

	void setExecutable(){
		isExecuting = false;
	}
}
