/*
 * Pause window handlers for resuming, opening the tutorial or lobby, and toggling music and
 * effects, each stored as an int pref where 1 means on, with the button sprite kept in step.
 */
using UnityEngine;

public class PauseEventHandler : MonoBehaviour {

	public UISprite effect;
	public UISprite bgm;
	public string soundOnSpriteName;
	public string soundOffSpriteName;
	public string bgmOnSpriteName;
	public string bgmOffSpriteName;
	public string bgmPrefName = "bgmOn";
	public string effectPrefName = "effectOn";

	/// <summary>
	/// Re-reads prefs each time the window opens, so sprites match changes made elsewhere.
	/// </summary>
	void OnEnable(){
		loadAndApplyToggleState ();
	}

	void loadAndApplyToggleState(){
		// Any value other than 1 counts as off.
		if (PrefManager.instance.getIntValue (bgmPrefName).Equals (1)) {
			setSprite(bgm, bgmOnSpriteName);
		} 
		else {
			setSprite(bgm, bgmOffSpriteName);
		}
		
		if (PrefManager.instance.getIntValue (effectPrefName).Equals (1)) {
			setSprite(effect, soundOnSpriteName);
		} 
		else {
			setSprite(effect, soundOffSpriteName);
		}
		
	}

	void setSprite(UIButton btn, string spriteName){
		btn.normalSprite = spriteName;
		btn.hoverSprite = spriteName;
		btn.pressedSprite = spriteName;
		btn.disabledSprite = spriteName;
	}

	void setSprite(UISprite sprite, string spriteName){
		sprite.spriteName = spriteName;
	}

	public void resume(){
		GameManager.instance.restoreGame (true);
	}

	public void toggleBgm(){

		// The pref, not the sprite, decides the current state; it is flipped together with the
		// SoundManager call.
		if (PrefManager.instance.getIntValue (bgmPrefName).Equals (1)) {
			SoundManager.instance.muteBgm ();
			setSprite(bgm, bgmOffSpriteName);
			PrefManager.instance.setIntValue(bgmPrefName, 0);
		} 
		else {
			SoundManager.instance.unmuteBgm();
			setSprite(bgm, bgmOnSpriteName);
			PrefManager.instance.setIntValue(bgmPrefName, 1);
		}
	}

	public void toggleEffect(){
		// Same pattern as toggleBgm, for sound effects.
		if (PrefManager.instance.getIntValue (effectPrefName).Equals (1)) {
			SoundManager.instance.muteEffect ();
			setSprite(effect, soundOffSpriteName);
			PrefManager.instance.setIntValue(effectPrefName, 0);
		} 
		else {
			SoundManager.instance.unmuteEffect();
			setSprite(effect, soundOnSpriteName);
			PrefManager.instance.setIntValue(effectPrefName, 1);
			
		}
	}

	public void showTutorial(){
		WindowManager.instance.hideAll ();
		WindowManager.instance.show(WindowManager.TUTORIAL);
	}

	public void goLobby(){
		C_AD.instance.HideBanner ();
		GameManager.instance.onGameSceneChange ();
		// Restores normal time speed before loading the lobby so the next scene does not start
		// with a changed time scale.
		Time.timeScale = 1.0f;
		Application.LoadLevel("lobby");
	}

}
