/*
 * Keeps the coin balance in memory, loaded from the "coin" pref in Start and written into every
 * label in displayedLabels on each change.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {


	const string COIN_PREF_NAME = "coin"; 
	public UILabel[] displayedLabels;
	private int currentCoin;


	public int minRandomGetCoin = 900;
	public int maxRandomGetCoin = 1100;

	public static CoinManager instance{ get; set;}
	void Awake(){
		if(instance == null){
			instance = GetComponent<CoinManager>();
		}
	}
	void Start () {
		loadData ();
		refreshDisplayedCoinLabel ();
	}

	void loadData(){
		currentCoin = PrefManager.instance.getIntValue (COIN_PREF_NAME);
	}

	public void saveData(){
		PrefManager.instance.setIntValue (COIN_PREF_NAME, currentCoin);
	}

	/// <summary>
	/// Changes the balance and labels only; the caller must call saveData to persist it.
	/// </summary>
	public void addCoinWithoutSave(int coinValue){
		currentCoin += coinValue;
		refreshDisplayedCoinLabel ();
	}

	public void addRandomCoin(){
		// Unity's integer Random.Range excludes the maximum, so the defaults give 900 to 1099
		// coins.
		currentCoin += Random.Range (minRandomGetCoin, maxRandomGetCoin);
		refreshDisplayedCoinLabel ();
		saveData();
	}


	public void refreshDisplayedCoinLabel(){
		for (int i = 0; i < displayedLabels.Length; i++) {
			displayedLabels[i].text = currentCoin.ToString();	
		}
	}

}
