/*
 * Base result screen: Start hides the banner unless ads are off, bumps play counters, reports
 * score and achievement, saves the result and may schedule an interstitial; buttons change scene,
 * open social views or play a one-time rewarded video.
 */
using UnityEngine;

public class ResultEventHandler : MonoBehaviour {

	public ResultCollector result;
	public GameObject rewardAnim;
	public string reportLeaderBoardId;
	public int achievementGroupId;
	public UIButton adsButton;

	public bool doShowScreenAds = true;
	protected bool didSeeAds = false;

	// Use this for initialization
	protected virtual void Start () {
		if(!C_AD.instance.isNoAds()){
			C_AD.instance.HideBanner();		
		}
		StaticData.playTime++;
		// Counter read by lobbyEventHandler, which shows the rate dialog when it equals 4.
		PrefManager.instance.setIntValue ("didRate", PrefManager.instance.getIntValue ("didRate") + 1);

		//  -- Report -- //
		onReportScore ();
		reportAchievement ();
		result.save();
		// Delays the interstitial by one second after the screen appears.
		if (doShowScreenAds)
			Invoke ("showScreenAD", 1);
	}

	protected virtual void onReportScore(){
		result.reportScoreToLeaderBoard (reportLeaderBoardId);
	}

	protected virtual void reportAchievement(){
		SocialPlatformManager.Instance.checkIfLowerThanCurrentAcheivementValueThenReport (achievementGroupId, result.getScore(reportLeaderBoardId));
	}
	
	public void showCredit(){
		WindowManager.instance.show (WindowManager.CREDIT);
	}
	
	public void showAchievement(){
		SocialPlatformManager.Instance.ShowAchivements ();
	}
	
	void showScreenAD(){
		C_AD.instance.ShowInterstitialAd ();
	}
	
	public void showInAppPurchase(){
		// Marks that the item scene was entered from the game, set before leaving it.
		PrefManager.instance.setIntValue ("isFromInGameScene", 1);
		GameManager.instance.onGameSceneChange ();
		Application.LoadLevel ("SelectMultiItem");
	}
	
	public void showRank(){
		SocialPlatformManager.Instance.ShowLeaderBoard ();
	}
	
	public virtual void goHome (){
		GameManager.instance.onGameSceneChange ();
		Application.LoadLevel("lobby");
	}

	public void restart(){
		GameManager.instance.onGameSceneChange ();
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public virtual void showRewardAd(){
		// didSeeAds makes this one-shot per result screen: the button is disabled and music
		// stopped until the reward callback restarts it.
		if (!didSeeAds) {
			TanUtil.setUIButtonDisable(adsButton);
			// The callback is looked up by the method name string, so renaming
			// onRewardAfterSeeingADS breaks it.
			C_AD.instance.ShowRewardedVideo(new EventDelegate(this, "onRewardAfterSeeingADS"));
			SoundManager.instance.stopBgm ();
			didSeeAds = true;
		}
	}

	public virtual void onRewardAfterSeeingADS() {
		playRewardAnim ();
		SoundManager.instance.playEffect ("getCoin", false, false);
		SoundManager.instance.playBgm ();
	}

	protected virtual void playRewardAnim(){
		rewardAnim.SetActive (true);
	}
}
