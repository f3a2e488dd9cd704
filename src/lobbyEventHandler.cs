/*
 * Lobby scene: Start plays music and may schedule the rate dialog and cross-promotion ads; buttons
 * load other scenes or open external pages and social views, and entering the game fades out, then
 * loads InGame asynchronously after one second.
 */
using UnityEngine;
using System.Collections;

public class lobbyEventHandler : MonoBehaviour {

	public DialogManager rateDialog;
	public SceneAnimationManager sceneAnim;
	private bool canGoInGame = true;

	void Start () {
		SoundManager.instance.playBgm ();
        // ResultEventHandler adds 1 per result; at 4 the dialog is queued and the value set to 5,
        // then showRateDialog resets it to 1, so three more results bring it back to 4.
        if (PrefManager.instance.getIntValue("didRate").Equals (4)) {
			Invoke("showRateDialog", 0.3f);
			PrefManager.instance.setIntValue("didRate", 5);
		}

		if (PrefManager.instance.getIntValue ("noAds").Equals (0)) {
			Percent.CrossPromotion.showAds();		
		}

	}

	void showRateDialog(){
		rateDialog.show ();
		PrefManager.instance.setIntValue ("didRate", 1);
	}

	public void goInGameScene(){
		// Guards against repeated taps while the fade and load are pending.
		if (canGoInGame) {
			canGoInGame = false;
			if(sceneAnim != null){
				sceneAnim.fadeOutScene ();
			}
			Invoke("startLoadIngameCoroutine", 1.0f);
		}
	}

	void startLoadIngameCoroutine(){
		StartCoroutine (loadIngameAsync());
	}


	IEnumerator loadIngameAsync(){
		AsyncOperation async = Application.LoadLevelAsync ("InGame");
		while (!async.isDone){
			yield return null;	
		}
		async.allowSceneActivation = true;
	}

	public void goCharacterChange(){
		Application.LoadLevel ("VerticalScroll");	
	}

	public void goMagicChange(){
		Application.LoadLevel ("SelectMultiItem");	
	}

	public void goFacebook(){
		Application.OpenURL ("https://www.facebook.com/examplestudio");	
	}

	public void goYoutube(){
		Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");	
	}

	public void showRank(){
		SocialPlatformManager.Instance.ShowLeaderBoard ();
	}
	
	public void showAchievement(){
		SocialPlatformManager.Instance.ShowAchivements ();
	}
}
