/*
 * Restores purchases by writing 1 under preference keys made of "sword" plus an index (12 to 27)
 * or under noAds and doubleCoin. Each write is followed by asking the tagged UIEventSender to
 * refresh. The five swords from Izanami to Izanagi also call checkUnlock, which grants the Hanzo
 * sword once all five are owned. Bundle methods are built from the single restores, so one bundle
 * writes several keys and triggers several refreshes and unlock checks.
 */
using UnityEngine;

public class RestoreVelvovan2 : MonoBehaviour {

	/// <summary>
	/// Keys are formed as "sword" plus the index, so this one writes to "sword12".
	/// </summary>
	private const int INDEX_SWORD_FALME = 12;
	private const int INDEX_SWORD_AQUA = 13;
	private const int INDEX_SWORD_LIGHT = 14;
	private const int INDEX_SWORD_DARK = 15;
	private const int INDEX_SWORD_PINK = 16;
	private const int INDEX_SWORD_SHURIKEN = 17;
	private const int INDEX_SWORD_GHOST = 18;
	private const int INDEX_SWORD_WIND = 19;
	private const int INDEX_SWORD_HEALTH = 20;
	private const int INDEX_SWORD_ATTACK = 21;
	private const int INDEX_SWORD_IZANAMI = 22;
	private const int INDEX_SWORD_SUNWUKONG = 23;
	private const int INDEX_SWORD_SAIN = 24;
	private const int INDEX_SWORD_YINGYANG = 25;
	private const int INDEX_SWORD_IZANAGI = 26;
	private const int INDEX_SWORD_HANZO = 27;


	public void onRestoreFlameSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_FALME, 1);
		updateUI ();
	}

	public void onRestoreAquaSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_AQUA, 1);
		updateUI ();
	}

	public void onRestoreLightSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_LIGHT, 1);
		updateUI ();
	}

	public void onRestoreDarkSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_DARK, 1);
		updateUI ();
	}

	public void onRestorePinkSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_PINK, 1);
		updateUI ();
	}
	public void onRestoreShurikenSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_SHURIKEN, 1);
		updateUI ();
	}
	public void onRestoreGhostSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_GHOST, 1);
		updateUI ();
	}

	public void onRestoreWindSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_WIND, 1);
		updateUI ();
	}

	public void onRestoreHealthSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_HEALTH, 1);
		updateUI ();
	}

	public void onRestoreAttackSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_ATTACK, 1);
		updateUI ();
	}

	/// <summary>
	/// checkUnlock runs after the write so the sword just restored counts toward the five.
	/// </summary>
	public void onRestoreIzanamiSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_IZANAMI, 1);
		checkUnlock ();
		updateUI ();
	}

	public void onRestoreSunwukongSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_SUNWUKONG, 1);
		checkUnlock ();
		updateUI ();
	}

	public void onRestoreSainSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_SAIN, 1);
		checkUnlock ();
		updateUI ();
	}

	public void onRestoreYingyangSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_YINGYANG, 1);
		checkUnlock ();
		updateUI ();
	}

	public void onRestoreIzanagiSword(){
		PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_IZANAGI, 1);
		checkUnlock ();
		updateUI ();
	}

	/// <summary>
	/// Restores keys 13, 16 and 19, then refreshes once more after the three refreshes done inside.
	/// </summary>
	public void onRestoreStarterPack(){
		onRestoreAquaSword ();
		onRestorePinkSword ();
		onRestoreWindSword ();
		updateUI ();
	}

	public void onRestoreNoadsAndDoubleCoin(){
		PrefManager.instance.setIntValue ("noAds", 1);
		PrefManager.instance.setIntValue ("doubleCoin", 1);
		updateUI ();
	}

	/// <summary>
	/// The second restore in each pair runs its own checkUnlock, so a pair that completes the set
	/// grants Hanzo there.
	/// </summary>
	public void onRestoreIzanamiSunwukong(){
		onRestoreIzanamiSword ();
		onRestoreSunwukongSword ();
		updateUI ();
	}

	public void onRestoreIzanamiSain(){
		onRestoreIzanamiSword ();
		onRestoreSainSword ();
		updateUI ();
	}

	public void onRestoreIzanamiYingyang(){
		onRestoreIzanamiSword ();
		onRestoreYingyangSword ();
		updateUI ();
	}

	public void onRestoreIzanamiIzanagi(){
		onRestoreIzanamiSword ();
		onRestoreIzanagiSword ();
		updateUI ();
	}

	public void onRestoreSunwukongSain(){
		onRestoreSunwukongSword ();
		onRestoreSainSword ();
		updateUI ();
	}

	public void onRestoreSunwukongYingyang(){
		onRestoreSunwukongSword ();
		onRestoreYingyangSword ();
		updateUI ();
	}

	public void onRestoreSunwukongIzanagi(){
		onRestoreSunwukongSword ();
		onRestoreIzanagiSword ();
		updateUI ();
	}

	public void onRestoreSainYingyang(){
		onRestoreSainSword ();
		onRestoreYingyangSword ();
		updateUI ();
	}

	public void onRestoreSainIzanagi(){
		onRestoreSainSword ();
		onRestoreIzanagiSword ();
		updateUI ();
	}

	public void onRestoreYingyangIzanagi(){
		onRestoreYingyangSword ();
		onRestoreIzanagiSword ();
		updateUI ();
	}

	/// <summary>
	/// Acts only while the Hanzo key is 0, so the toast is shown at most once per stored unlock.
	/// All five keys must equal exactly 1; owning four of the five leaves unlock false.
	/// </summary>
	private void checkUnlock(){
		//unlock
		if (PrefManager.instance.getIntValue("sword" + INDEX_SWORD_HANZO).Equals (0)) {
			//해금될 조건이 되는가?
			bool unlock = true;

			//Izanami Y/N
			unlock &= (PrefManager.instance.getIntValue ("sword" + INDEX_SWORD_IZANAMI).Equals (1)) ? true : false;
			//Sunwukong Y/N
			unlock &= (PrefManager.instance.getIntValue ("sword" + INDEX_SWORD_SUNWUKONG).Equals (1)) ? true : false;
			//Sain Y/N
			unlock &= (PrefManager.instance.getIntValue ("sword" + INDEX_SWORD_SAIN).Equals (1)) ? true : false;
			//Yingyang Y/N
			unlock &= (PrefManager.instance.getIntValue ("sword" + INDEX_SWORD_YINGYANG).Equals (1)) ? true : false;
			//Izanagi Y/N
			unlock &= (PrefManager.instance.getIntValue ("sword" + INDEX_SWORD_IZANAGI).Equals (1)) ? true : false;

			if (unlock) {
				PrefManager.instance.setIntValue ("sword" + INDEX_SWORD_HANZO, 1);
				ToastMessenger.instance.toast ("Hattori Hanzo is unlocked..!", " ");
			}
		}
	}

	/// <summary>
	/// Does nothing when no object has the tag or the object lacks an EventSender.
	/// </summary>
	private void updateUI(){
		GameObject senderObject = GameObject.FindWithTag("UIEventSender");
		if (senderObject != null) {
			EventSender sender = senderObject.GetComponent<EventSender>();
			if (sender != null) {
				sender.sendEvent ();
			}
		}
	}

}
