/*
 * Marks achievement 11 fully complete when all PrefsChecker conditions pass, checking once in
 * Awake and again on each UI event if a sender is set.
 */
using UnityEngine;

public class LevelUpChecker : PrefsChecker {

	public EventSender uiEventSender;

	void Awake () {
		checkLevelUp ();

		if (uiEventSender != null) {
			uiEventSender.addReceiver (checkLevelUp);
		}
	}
	
	public void checkLevelUp(){
		if (isAllPass ()) {
			SocialPlatformManager.Instance.ReportAchievementProgress(11, 100d);
		}



	}

}
