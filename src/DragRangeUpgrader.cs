/*
 * Fills in the drag-range upgrade's limits and pricing from LevelDesign and answers each upgrade
 * outcome with a toast. A success also replays the flash tween, plays a sound and runs the
 * level-up check.
 */
using UnityEngine;

public class DragRangeUpgrader : Upgrader {
	public TweenAlpha anim;
	public LevelUpChecker checker;
	protected override void Awake()
	{
		maxLevel = LevelDesign.getDragRangeMaxLevel();
		firstLevelPrice = LevelDesign.getDragRangeFirstPrice();

		// Called after maxLevel and firstLevelPrice are set, so the base setup sees them.
		base.Awake();
	}
	protected override int getPrice(int nextLevel, int firstLevelPrice)
	{
		return LevelDesign.getDragRangePrice(nextLevel, maxLevel, firstLevelPrice);
	}
	protected override void onAlreayMaxLevel()
	{
		ToastMessenger.instance.toast("Max Level", " ");
	}
	protected override void onUpgradeSuccess()
	{
		anim.ResetToBeginning();
		anim.PlayForward();
		ToastMessenger.instance.toast("Level up!", " ");
		SoundManager.instance.playEffect("baldo", false, false);
		checker.checkLevelUp();
	}
	protected override void onNotEnoughCoin()
	{
		ToastMessenger.instance.toast("Not Enough", " ");
	}
}
