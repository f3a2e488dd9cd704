/*
 * Shows the current drag range and the next upgrade price from prefs, refreshing at Start and
 * whenever onUpdate is called.
 */
using UnityEngine;

public class dragRangeUIUpdater : UIEventReceiver {

	public UILabel valueLabel;
	public UILabel nextPriceLabel;

	public int firstPrice;
	public int maxLevel;



	protected override void Awake(){
		maxLevel = LevelDesign.getDragRangeMaxLevel ();
		firstPrice = LevelDesign.getDragRangeFirstPrice ();
		base.Awake ();
	}

	// Use this for initialization
	void Start () {
		updateUI ();
	}

	public override void onUpdate(){
		updateUI ();
	}

	private void updateUI(){
		int level = PrefManager.instance.getIntValue ("dragRangeLevel");
		// The range is halved for display, so a value of 9 shows as 4.50 M.
		valueLabel.text = (LevelDesign.getDragRange (level) / 2).ToString ("N2") + " M";
		int price = LevelDesign.getDragRangePrice (level + 1, maxLevel, firstPrice);
		// Any price of zero or below shows MAX instead of a number.
		if(price <= 0){
			nextPriceLabel.text = "MAX";
		}
		else{
			nextPriceLabel.text = price.ToString ();
		}
	}

}
