/*
 * Health upgrade button: the Upgrader base runs the purchase and calls back here for the price and
 * for the max-level, success and not-enough-coin outcomes, answering with toasts, a tween, a sound
 * and an achievement check.
 */
using UnityEngine;

public class HealthUpgrader : Upgrader {

	public TweenAlpha anim;
	public LevelUpChecker checker;

	protected override void Awake () {
		maxLevel = LevelDesign.getHealthMaxLevel ();
		firstLevelPrice = LevelDesign.getHealthFirstPrice ();
		base.Awake ();
	}

	/// <summary>
	/// Price grows with the square of the level, and is -1 past maxLevel.
	/// </summary>
	protected override int getPrice(int nextLevel, int firstLevelPrice){
		return LevelDesign.getHealthPrice (nextLevel, maxLevel, firstLevelPrice);
	}


	protected override void onAlreayMaxLevel(){
		ToastMessenger.instance.toast ("Max Level", " ");
	}

	protected override void onUpgradeSuccess(){
		anim.ResetToBeginning ();
		anim.PlayForward ();
		ToastMessenger.instance.toast ("Level up!", " ");
		SoundManager.instance.playEffect ("baldo",false,false);
		// Re-checks the level-up achievement after each successful upgrade.
		checker.checkLevelUp ();
	}

	protected override void onNotEnoughCoin(){
		ToastMessenger.instance.toast ("Not Enough", " ");
	}
}
