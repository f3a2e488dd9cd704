/*
 * Sends a stage-attempt analytics event with the stage number appended to its label. Nothing is
 * sent when the current stage is below the challenge stage.
 */
using UnityEngine;
using GoogleAnalytics;

public class StageTryEvent : GAEvent
{
	protected override void sendEvent ()
	{
		if (!isFarmingStage())
		{
			value = PrefManager.instance.getIntValue("currStage");
			GAManager.Instance.analytics.LogEvent(category,action,label+value,1);
		}
	}

	private bool isFarmingStage()
	{
		int challengeStage = PrefManager.instance.getIntValue("challengeStage");
		int currStage =PrefManager.instance.getIntValue("currStage");
		
		// Example: challengeStage 7 and currStage 5 returns true, so no event is logged.
		if(challengeStage>currStage)
			return true;
		else
			return false;
	}
}
