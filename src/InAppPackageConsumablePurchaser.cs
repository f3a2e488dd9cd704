/*
 * Sells a consumable package: buy starts an IapManager purchase with onReward as callback, and
 * onReward adds each item's amount to its pref, refreshes UI, toasts, raises onPurchaseSuccess and
 * hides the loading object.
 */
using UnityEngine;

public class InAppPackageConsumablePurchaser : MonoBehaviour {

	[System.Serializable]
	public struct InAppItem{
		public string prefName;
		public int add;
		public int indexOfAchievementId;
	}

	public int index;
	public InAppItem[] package;
	public GameObject loading;
	public EventSender updateUISender;
	public UnityEngine.Events.UnityEvent onPurchaseSuccess;
	protected bool didClick = false;
	public const float PREVENT_MULTIPLE_CLICK_SEC = 2.0f;
	
	protected virtual void Awake(){
	}
	
	public void showLoading(){
		loading.SetActive (true);
		// Hides the loading object after seven seconds even if no callback arrives.
		Invoke ("doneLoading", 7.0f);
	}
	
	void doneLoading(){
		loading.SetActive (false);
	}
	
	public virtual void buy (){
		// didClick ignores further taps until setClickable runs two seconds later.
		if (!didClick) {
			showLoading();
			IapManager.Instance.buy (index, new EventDelegate (onReward), true);
			didClick = true;
			Invoke ("setClickable", PREVENT_MULTIPLE_CLICK_SEC);
		}
	}

	protected void setClickable(){
		didClick = false;
	}
	
	public virtual void onReward(){
		for (int i = 0; i < package.Length; i++) {
			PrefManager.instance.addIntValue(package[i].prefName, package[i].add);		
		}
		updateUISender.sendEvent ();
		ToastMessenger.instance.toast ("Purchase complete", " ");
		onPurchaseSuccess.Invoke ();
		doneLoading ();
	}
	
}
