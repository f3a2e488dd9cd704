using UnityEngine;

/// <summary>
/// This class is able to easily check out the settings before release game.
/// Just go to this then you can check values below.
/// </summary>
public static class CheckList {
	public const string gameName = "velvovan2";//(necessary)
	public const string iosGameId = "1234";//(necessary)
	public const string youtubeUrl = "https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID";
	public const string facebookUrl = "https://www.facebook.com/examplestudio";
	/// <summary>
	/// The market: scheme opens the store app itself rather than a browser.
	/// </summary>
	public const string androidUrl = "market://details?id=com.examplestudio.velvovan2";//(necessary)
	public const string iosUrl = "https://itunes.apple.com/app/id1234?mt=8";//(necessary)
	public const string iosMoreGamesUrl = "https://itunes.apple.com/developer/id0000000000";//(necessary)
	public const string androidMoreGamesUrl = "https://play.google.com/store/apps/dev?id=0000000000000000000";//(necessary)
	public const string SuperSonicAndroidId = "YOUR_SUPERSONIC_ANDROID_APP_KEY";//(necessary)
	public const string SuperSonicIosId = "YOUR_SUPERSONIC_IOS_APP_KEY";//(necessary)
	public const string googleAnalyticsId = "UA-XXXXXXXXX-X";

	/// <summary>
	/// Computed at first use of CheckList, not at compile time, which is why this is readonly and
	/// not const.
	/// </summary>
	public static readonly string uniqueUserId = SystemInfo.deviceUniqueIdentifier;
}
