using UnityEngine;

/// <summary>
/// A legend bundle: its swords are owned once the purchase completes, and each one's achievement
/// is reported.
/// </summary>
public class InAppPackagePurchaserWithEvent : InAppPackageConsumablePurchaserWithEvent {

	public override void onReward(){
		base.onReward ();
		for (int i = 0; i < package.Length; i++) {
			SocialPlatformManager.Instance.ReportAchievementProgress (package [i].indexOfAchievementId, 100.0);
		}
	}
}
