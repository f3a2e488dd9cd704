/*
 * Displays the health value for the saved health level and the price of the next upgrade,
 * refreshing on Start and whenever a UI event arrives through onUpdate.
 */
using UnityEngine;

public class HealthUIUpdater : UIEventReceiver {

	public UILabel valueLabel;
	public UILabel nextPriceLabel;
	public int firstPrice;
	public int maxLevel;

	protected override void Awake () {
		maxLevel = LevelDesign.getHealthMaxLevel ();
		firstPrice = LevelDesign.getHealthFirstPrice ();
		base.Awake ();
	}

	void Start () {
		updateUI ();

	}

	public override void onUpdate(){
		updateUI ();
	}

	private void updateUI(){
		int healthLevel = PrefManager.instance.getIntValue ("healthLevel");
		valueLabel.text = LevelDesign.getHealth (healthLevel).ToString ();
		int nextPrice = LevelDesign.getHealthPrice (healthLevel+1, maxLevel, firstPrice);
		
		// getHealthPrice returns -1 once the next level passes maxLevel, e.g. saved level 100
		// gives next level 101 > 100, so the label reads MAX.
		if(nextPrice <= 0){
			nextPriceLabel.text = "MAX";
		}else{
			nextPriceLabel.text = nextPrice.ToString ();
		}
	}
}
