/*
 * Consumable level-up package that shows as sold out and refuses purchase unless both attack and
 * health levels are more than five below their max; it re-checks on each UI event.
 */
using UnityEngine;

public class LevelUpInAppPackage : InAppPackageConsumablePurchaserWithEvent {

	public GameObject soldOut;
	
	protected override void Awake () {
		base.Awake ();
		if (updateUISender != null) {
			updateUISender.addReceiver (updateUI);
		}
		updateUI ();
	}

	public void updateUI(){
		
		if (isLevelUpgradable ()) {
			soldOut.SetActive (false);
		} else {
			soldOut.SetActive (true);
		}
	}

	private bool isLevelUpgradable(){
		int attackLevel = PrefManager.instance.getIntValue ("attackLevel");
		int healthLevel = PrefManager.instance.getIntValue ("healthLevel");

		// With both max levels at 100, each must be 94 or lower, e.g. attack 94 with health 95
		// counts as sold out.
		if (attackLevel < LevelDesign.getAttackMaxLevel () - 5
		    && healthLevel < LevelDesign.getHealthMaxLevel ()-5) {
			return true;
		} else {
			return false;
		}

	}

	public override void buy(){
		if (!isLevelUpgradable ()) {
			return;
		}

		// didClick blocks repeat purchases until setClickable runs after
		// PREVENT_MULTIPLE_CLICK_SEC.
		if (!didClick) {
			showLoading ();
			IapManager.Instance.buy (index, new EventDelegate (onReward), true);
			didClick = true;
			Invoke ("setClickable", PREVENT_MULTIPLE_CLICK_SEC);
		}
	}
}
