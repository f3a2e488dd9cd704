/*
 * Base class for coin-bought level upgrades. It reads the level from prefName and the coins from
 * "coin". onUpgrade refreshes both, stops at maxLevel and asks the subclass for the price of the
 * next level. When coins are enough, it raises the level, takes the price off the coins, calls the
 * success hook and sends the UI event. The hooks do nothing unless overridden.
 */
using UnityEngine;

public abstract class Upgrader : MonoBehaviour {

	public EventSender uiEventSender;
	private readonly string coinPrefName = "coin";
	public string prefName;
	private int level;
	public int maxLevel = int.MaxValue;
	public int firstLevelPrice;
	private long havingCoin;

	protected virtual void Awake()
	{
		syncPref ();
	}

	protected void OnEnable()
	{
		syncPref ();
	}

	private void syncPref()
	{
		level = PrefManager.instance.getIntValue (prefName);
		havingCoin = PrefManager.instance.getLongValue (coinPrefName);
	}

	public virtual void onUpgrade()
	{
		// Reads again, since the prefs may have changed since the last enable.
		syncPref ();
		if (level >= maxLevel)
		{
			onAlreayMaxLevel ();
			return;
		}
		else 
		{
			// Example: level 2 asks getPrice(3, firstLevelPrice).
			int price = getPrice (level+1, firstLevelPrice);
			if(havingCoin >= price)
			{
				PrefManager.instance.setIntValue(prefName, level+1);
				PrefManager.instance.setLongValue(coinPrefName, havingCoin-price);
				onUpgradeSuccess();
				// Sent after both prefs are written, so receivers read the new level and coins.
				uiEventSender.sendEvent();
			}

			else
			{	
				onNotEnoughCoin();
			}
		}
	}

	protected virtual void onAlreayMaxLevel()
	{
		
	}

	protected virtual void onUpgradeSuccess()
	{

	}

	protected virtual void onNotEnoughCoin()
	{

	}

	protected abstract int getPrice(int nextLevel, int firstLevelPrice);
}
