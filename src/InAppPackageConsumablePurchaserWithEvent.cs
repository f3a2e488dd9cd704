/*
 * Adds purchase tracking: after the base reward, reports iapCode to a tracker added in Awake and
 * logs the current challengeStage as an analytics event.
 */
using UnityEngine;

public class InAppPackageConsumablePurchaserWithEvent : InAppPackageConsumablePurchaser {

	Percent.Event.PercentTracker tracker;
	public string iapCode; 

	protected override void Awake(){
		tracker = gameObject.AddComponent<Percent.Event.PercentTracker>();
	}

	public override void onReward(){
		base.onReward ();
		tracker.triggerInAppPurchase (iapCode);
		int stage = PrefManager.instance.getIntValue ("challengeStage");
		GAManager.Instance.analytics.LogEvent ("Stage-InApp", "Complete", "purchase stage " + stage, 1); 
	}
}
