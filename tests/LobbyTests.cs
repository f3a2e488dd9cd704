/*
 * Checks lobby behaviour, starting from the lobby Play's constructor loads. Tests drive it with
 * taps, waits and changes of Application.platform, then read shown objects and printed lines.
 */
using UnityEngine;
using Xunit;

public class LobbyTests : Play
{
	[Fact]
	public void LobbyShowsCoinsAndPlaysMusic()
	{
		Do("pref coin 250", "scene lobby");
		Assert.Equal("250", Text("CoinLabel"));
		Assert.True(Printed("music: bgm"));
	}

	[Fact]
	public void RateDialogShowsOnTheFourthReturnAndOpensTheStore()
	{
		// With didRate at 4 the dialog appears between 0.2 and 0.4 s after loading. Rating hides
		// it, and a later visit does not show it again.
		Do("pref didRate 4", "scene lobby", "wait 0.2");
		Assert.False(Shown("RateDialog"));
		Do("wait 0.2");
		Assert.True(Shown("RateDialog"));
		Do("tap RateDialog goToRate");
		Assert.True(Printed("open url: market://details?id=com.example.game"));
		Assert.False(Shown("RateDialog"));
		Do("scene lobby", "wait 1");
		Assert.False(Shown("RateDialog"));
	}

	[Fact]
	public void CrossPromotionUnlessAdsAreRemoved()
	{
		// Nothing is loaded here first, because the line comes from the lobby loaded by Play's
		// constructor. The log is cleared so the no-ads reload is judged on its own output.
		Assert.True(Printed("cross promotion: ads shown"));
		Host.printed.Clear();
		Do("pref noAds 1", "scene lobby");
		Assert.False(Printed("cross promotion: ads shown"));
	}

	[Fact]
	public void PlayFadesOutThenLoadsTheGameAfterASecond()
	{
		// At 0.5 s the fade is partway in, and the game scene loads between 0.8 and 1.1 s after
		// the tap.
		Do("tap Lobby goInGameScene", "wait 0.5");
		Assert.True(Shown("Fade"));
		Assert.InRange(GameObject.Find("Fade").GetComponent<UISprite>().alpha, 0.3f, 0.8f);
		Do("wait 0.3");
		Assert.Equal("lobby", Application.loadedLevelName);
		Do("wait 0.3");
		Assert.Equal("InGame", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonsOpenLinksRanksAchievementsAndScenes()
	{
		Do("tap Lobby onGoFacebookClick", "tap Lobby goYoutube", "tap Lobby showRank", "tap Lobby showAchievement");
		Assert.True(Printed("open url: https://www.facebook.com/examplestudio"));
		Assert.True(Printed("open url: https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID"));
		Assert.True(Printed("show leaderboard"));
		Assert.True(Printed("show achievements"));
		Do("tap Lobby goCharacterChange");
		Assert.Equal("VerticalScroll", Application.loadedLevelName);
		Do("scene lobby", "tap Lobby goMagicChange");
		Assert.Equal("SelectMultiItem", Application.loadedLevelName);
	}

	[Fact]
	public void BackKeyOnAndroidAsksToQuitOnceInTwoSeconds()
	{
		// Only Android shows the quit dialog.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do("back");
		Assert.False(Shown("QuitDialog"));
		Application.platform = RuntimePlatform.Android;
		Do("back");
		Assert.True(Shown("QuitDialog"));
		Do("tap QuitDialog cancel");
		Assert.False(Shown("QuitDialog"));
		// 1.5 s after the cancel, the back key is still ignored. Half a second later it opens the
		// dialog again.
		Do("wait 1.5", "back");
		Assert.False(Shown("QuitDialog"));
		Do("wait 0.5", "back", "tap QuitDialog quitGame");
		Assert.True(Printed("quit"));
	}

	[Fact]
	public void PlatformOnlyButtonsShowOnTheirPlatform()
	{
		// The starting platform shows the achievement button. iPhone shows only GameCenterButton,
		// and the Windows editor shows neither.
		Assert.True(Shown("AchievementButton"));
		Assert.False(Shown("GameCenterButton"));
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do("scene lobby");
		Assert.False(Shown("AchievementButton"));
		Assert.True(Shown("GameCenterButton"));
		Application.platform = RuntimePlatform.WindowsEditor;
		Do("scene lobby");
		Assert.False(Shown("AchievementButton"));
		Assert.False(Shown("GameCenterButton"));
	}
}
