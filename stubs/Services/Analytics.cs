// Stand-in for the analytics and cross-promotion services (not rebuilt): they print what they are asked.
using UnityEngine;

public class GAManager
{
	public class Analytics
	{
		public void LogEvent(string category, string action, string label, long value)
		{
			Host.Print("analytics: " + category + " / " + action + " / " + label + " / " + value);
		}
	}

	public static readonly GAManager Instance = new GAManager();

	public readonly Analytics analytics = new Analytics();
}

namespace GoogleAnalytics
{
	/// <summary>Sends its event once, when it starts.</summary>
	public class GAEvent : MonoBehaviour
	{
		public string category, action, label;
		public int value;

		void Start()
		{
			sendEvent();
		}

		protected virtual void sendEvent()
		{
			GAManager.Instance.analytics.LogEvent(category, action, label, value);
		}
	}
}

namespace Percent
{
	public static class CrossPromotion
	{
		public static void showAds() { Host.Print("cross promotion: ads shown"); }
	}

	namespace Event
	{
		public class PercentTracker : MonoBehaviour
		{
			public void triggerInAppPurchase(string iapCode) { Host.Print("tracker: in-app purchase " + iapCode); }
		}
	}
}
