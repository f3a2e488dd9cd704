/*
 * Scene buttons for character choice: selecting applies only when the centered character's
 * "character<index>" pref is 1, storing that index as currentCharacter before loading the lobby.
 */
using UnityEngine;

public class CharacterChangeEventHandler : MonoBehaviour {

	public ScrollViewManager scrollViewManager;
	public Loading loading;
	public float loadingTime = 2.0f;
	public void goHome(){
		Application.LoadLevel ("lobby");	
	}

	public void restoreCharacter(){
		loading.showWindow (loadingTime);
	}

	public void selectCharacter(){
		if(PrefManager.instance.getIntValue("character"+ scrollViewManager.getCenteredObjIndex()).Equals(1)){
			PrefManager.instance.setIntValue("currentCharacter", scrollViewManager.getCenteredObjIndex());
			goHome();

		}
	}
}
