/*
 * Inventory screen handler: on Start it shows the one-time tutorial, or, when arriving from the
 * in-game shop button, opens the shop popup and clears that flag; the public methods serve buttons
 * for loading, gacha, scrolling, leaving the scene and restoring purchases.
 */
using UnityEngine;
using System;

public class InventoryEventHandler : MonoBehaviour {

	public GameObject loading;
	public UIScrollView scrollView;
	public GameObject gacha;
	public int gachaPrice;
	public GameObject legend;
	public DialogManager shopPopUp;
	public GameObject tutorialWindow;
	void Awake () {
	
	}

	void Start () {
		bool didInventoryTutorial = PrefManager.instance.getIntValue ("didInventoryTutorial").Equals(1) ?  true : false;

		bool isFromInGameScene = PrefManager.instance.getIntValue ("isFromInGameScene").Equals(1) ? true : false;

		// Coming from the game skips the tutorial without marking it done, so it can still appear
		// on a later normal visit.
		if (!didInventoryTutorial && !isFromInGameScene) {
			tutorialWindow.SetActive(true);
			PrefManager.instance.setIntValue("didInventoryTutorial", 1);
		}

		//From InGame Shop Button
		if (isFromInGameScene) {
			shopPopUp.show();
			PrefManager.instance.setIntValue("isFromInGameScene", 0);
		}
	}
	public void showLoading(){
		loading.SetActive (true);
		// The overlay hides itself after two seconds whatever else is happening.
		Invoke ("doneLoading", 2);
	}

	private void doneLoading(){
		loading.SetActive (false);
	}

	public void goSpecialSword(){
		SpringPanel.Begin(legend, new Vector3(0,10050,0), 5);
	}

	public void showGacha(){
		long coin = PrefManager.instance.getLongValue ("coin");
		// Opens the gacha only if the saved coin count covers gachaPrice; nothing is deducted
		// here.
		if (coin < gachaPrice) {
			return;
		}
		gacha.SetActive (true);
	}

	public void backToHome(){
		Application.LoadLevel ("lobby");
	}

	public void restore(){
		IapManager.Instance.RestorePurchases ();
	}

}
