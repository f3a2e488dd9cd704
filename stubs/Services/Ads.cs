// Stand-in for the ad service (not rebuilt): it prints what it is asked. A rewarded video counts as
// watched and its reward runs on the next frame, as a real ad calls back after the video. Ads are
// off once the "noAds" pref is 1.
using System.Collections;
using UnityEngine;

public class C_AD
{
	public static readonly C_AD instance = new C_AD();

	public bool isNoAds() { return PlayerPrefs.GetInt("noAds") == 1; }
	public void HideBanner() { Host.Print("ad: hide banner"); }
	public void ShowInterstitialAd() { Host.Print("ad: interstitial"); }

	public void ShowRewardedVideo(EventDelegate onReward)
	{
		Host.Print("ad: rewarded video watched");
		onReward.target.StartCoroutine(Reward(onReward));
	}

	static IEnumerator Reward(EventDelegate onReward)
	{
		yield return null;
		onReward.Execute();
	}
}
