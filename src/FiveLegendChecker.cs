/*
 * Unlocks sword 27 once, with a toast and an achievement report, when the inherited isAllPass
 * check succeeds. It checks once on Awake and again on each event from uiEventSender.
 */
using UnityEngine;


public class FiveLegendChecker : PrefsChecker {
    public EventSender uiEventSender;

    void Awake() {
        checkAndUnlockHattori();
        if(uiEventSender != null) {
            uiEventSender.addReceiver(checkAndUnlockHattori);
        }
    }

    public void checkAndUnlockHattori() {
        bool isHattoriMessageShow = PrefManager.instance.getIntValue("hattoriMessage").Equals(1);
        // The "hattoriMessage" flag makes the unlock happen only once; it is set before sendEvent,
        // so any recheck that event triggers finds it already set.
        if (isAllPass() && !isHattoriMessageShow) {
            PrefManager.instance.setIntValue("sword" + 27, 1);
            ToastMessenger.instance.toast("Hattori Hanzo is unlocked..!", " ");
            PrefManager.instance.setIntValue("hattoriMessage", 1);
            SocialPlatformManager.Instance.ReportAchievementProgress(10, 100.0f);
            if (uiEventSender != null) {
                uiEventSender.sendEvent();
            }
        }
    }
}
