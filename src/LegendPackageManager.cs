/*
 * Offers up to three in-app packages, each pairing two legend swords the player does not own.
 * refresh picks pairs with distinct product indexes via inAppIndexes, fills the purchaser
 * components and sprites, and saves the six sword names as pick0 to pick5 in PlayerPrefs; updateUI
 * rebuilds the same buttons from that save. Awake calls refresh only when the initExcute key is
 * absent, then updates from the save on every load.
 */
using UnityEngine;

public class LegendPackageManager : MonoBehaviour {


	public GameObject desLabel;
	public GameObject countDownLabel;
	public GameObject countDownSprite;
	public GameObject[] button;
	public UISprite[] sword1;
	public UISprite[] bg1;
	public UISprite[] sword2;
	public UISprite[] bg2;

	private const int INDEX_SWORD_IZANAMI = 22;
	private const int INDEX_SWORD_SUNWUKONG = 23;
	private const int INDEX_SWORD_SAIN = 24;
	private const int INDEX_SWORD_YINGYANG = 25;
	private const int INDEX_SWORD_IZANAGI = 26;

	/// <summary>
	/// Pref keys of the five legend swords; the position of each is its row and column in
	/// inAppIndexes.
	/// </summary>
	private string[] prefNames = {"sword22","sword23","sword24","sword25","sword26"};

	/// <summary>
	/// Symmetric table giving the product index for a pair by their positions in prefNames, e.g.
	/// sword23 and sword25 (positions 1 and 3) give 23; the -1 diagonal is a sword paired with
	/// itself.
	/// </summary>
	private int[,] inAppIndexes = {
	
		{-1, 18, 19, 20, 21},
		{18, -1, 22, 23, 24},
		{19, 22, -1, 25, 26},
		{20, 23, 25, -1, 27},
		{21, 24, 26, 27, -1}
	};

	private InAppPackagePurchaserWithEvent[] inAppPackagePurchaser = new InAppPackagePurchaserWithEvent[3];
	/// <summary>
	/// Product indexes already taken in the current refresh, -1 meaning empty; isDuplicatedIapIndex
	/// checks all three.
	/// </summary>
	private int[] lastIapIndex = new int[3];
	/// <summary>
	/// Two sword names per package: entries 2i and 2i+1 belong to button i.
	/// </summary>
	private string[] pickedItem = new string[6];
	void Awake () {

		inAppPackagePurchaser [0] = button [0].GetComponent< InAppPackagePurchaserWithEvent >();
		inAppPackagePurchaser [1] = button [1].GetComponent< InAppPackagePurchaserWithEvent >();
		inAppPackagePurchaser [2] = button [2].GetComponent< InAppPackagePurchaserWithEvent >();

		// The key is written before refreshing, so later loads skip refresh and only restore the
		// saved picks.
		if (!PlayerPrefs.HasKey ("initExcute")) {
			PlayerPrefs.SetInt ("initExcute", 1);
			refresh ();
			Debug.Log ("init refresh");
		}

		updateUI ();
	}

	private void loadFromSave(){
		for (int i = 0; i < 6; i++) {
			pickedItem[i] = PlayerPrefs.GetString("pick" + i, string.Empty);
		}
	}

	private void clearSave(){
		for (int i = 0; i < 6; i++) {
			PlayerPrefs.SetString ("pick" + i, string.Empty);
		}
	}

	public void refresh(){
		string[] availableSwords = getAvailableSwords ();
		availableSwords = TanUtil.shuffle<string> (availableSwords);
		
		// Cleared before picking so duplicates are judged only against this refresh's packages.
		lastIapIndex [0] = -1;
		lastIapIndex [1] = -1;
		lastIapIndex [2] = -1;

		button [0].SetActive (false);
		button [1].SetActive (false);
		button [2].SetActive (false);
		
		pickedItem = new string[6];
		clearSave ();

		// A pair needs at least two unowned swords; with fewer, nothing is shown and the save
		// stays cleared.
		if (availableSwords.Length >= 2) {
			desLabel.SetActive (true);
			countDownLabel.SetActive (true);
			countDownSprite.SetActive (true);

			// Successor returning null ends the outer loop, so two unowned swords give a single
			// package.
			Combination com = new Combination (availableSwords.Length, 2); // (total sword number indicating available sword count, 2)
			string[] pair = null;
			
			int index = 0;
			do {
				int genIndex = 0;
				// Retries with a reshuffled array until the pair maps to an unused product;
				// because of the reshuffle the same combination can yield different swords.
				do{
					pair = com.ApplyTo (availableSwords);
					genIndex = inAppIndexes [indexOf (pair [0]), indexOf (pair [1])];
					availableSwords = TanUtil.shuffle<string> (availableSwords);
				}while(isDuplicatedIapIndex			(genIndex));
			
				lastIapIndex [index] = genIndex;
				inAppPackagePurchaser [index].index = genIndex;
				inAppPackagePurchaser [index].package[0].prefName = pair [0];
				inAppPackagePurchaser [index].package[0].indexOfAchievementId = achievementIndexOf(pair[0]);
				inAppPackagePurchaser [index].package[1].prefName = pair [1];
				inAppPackagePurchaser [index].package[1].indexOfAchievementId = achievementIndexOf(pair[1]);
				setSprite (pair [0], bg1 [index], sword1 [index]);
				setSprite (pair [1], bg2 [index], sword2 [index]);
				
				// Package index 1, for example, is saved as pick2 and pick3.
				PlayerPrefs.SetString ("pick" + index*2, pair [0]);
				PlayerPrefs.SetString ("pick" + (index*2+1), pair [1]);


				// The product id comes from the Android product list at the table's index.
				inAppPackagePurchaser [index].iapCode = IapManager.Instance.android[genIndex].id;
				button [index].SetActive (true);
				
				
				index ++;
				// Stops after three packages even when more combinations remain.
				if (index >= 3) {
					return;
				}

			} while((com = com.Successor()) != null);

		} else {
			desLabel.SetActive (false);
			countDownLabel.SetActive (false);
			countDownSprite.SetActive (false);
		}
			
		
	}

	private void updateUI(){
		// Starts from the saved picks; a slot is filled only when its first saved name is
		// non-empty.
		loadFromSave ();
		button [0].SetActive (false);
		button [1].SetActive (false);
		button [2].SetActive (false);
		bool haveContent = false;
		for (int i = 0; i < 3; i++) {
			if (!string.IsNullOrEmpty(pickedItem [i * 2])) {
				// The product index is recomputed from the saved pair, not stored.
				int genIndex = inAppIndexes [indexOf (pickedItem [i * 2]), indexOf (pickedItem [i * 2 + 1])];
				inAppPackagePurchaser [i].index = genIndex;
				inAppPackagePurchaser [i].package[0].prefName = pickedItem [i * 2];
				inAppPackagePurchaser [i].package[1].prefName = pickedItem [i * 2 + 1];
				inAppPackagePurchaser [i].package[0].indexOfAchievementId = achievementIndexOf(pickedItem [i * 2]);
				inAppPackagePurchaser [i].package[1].indexOfAchievementId = achievementIndexOf(pickedItem [i * 2 + 1]);
				setSprite (pickedItem [i * 2], bg1 [i], sword1 [i]);
				setSprite (pickedItem [i * 2 + 1], bg2 [i], sword2 [i]);
				inAppPackagePurchaser [i].iapCode = IapManager.Instance.android[genIndex].id;
				button [i].SetActive (true);
				haveContent = true;
			}
		}

		if (haveContent) {
			desLabel.SetActive (true);
			countDownLabel.SetActive (true);
			countDownSprite.SetActive (true);
		} else {
			desLabel.SetActive (false);
			countDownLabel.SetActive (false);
			countDownSprite.SetActive (false);
		}
	}




	/// <summary>
	/// Two passes over prefNames: the first counts swords whose value is 0 to size the array, the
	/// second copies those names in prefNames order.
	/// </summary>
	private string[] getAvailableSwords(){
		int count = 0;
		for (int i = 0; i < prefNames.Length; i ++) {
			// Convert.ToInt32 turns the equality result into 1 or 0.
			count += System.Convert.ToInt32 (PrefManager.instance.getIntValue (prefNames [i]).Equals (0)); // not have then 1
		}
		string[] result = new string[count];
		int j = 0;
		for (int i = 0; i < prefNames.Length; i ++) {
			if(PrefManager.instance.getIntValue (prefNames [i]).Equals(0)){
				result[j] = prefNames[i];
				j++;
			}
		}

		return result;
	}

	private int indexOf(string prefName){
		for (int i = 0; i < prefNames.Length; i ++) {
			if(prefNames[i].Equals(prefName)){
				return i;
			}
		}

		// Names not in prefNames give -1.
		return -1;
	}

	/// <summary>
	/// Unknown names leave the sprite names unchanged but still rescale both sprites.
	/// </summary>
	private void setSprite(string prefName, UISprite bg, UISprite sword){
		switch (prefName) {
		case "sword22":
			bg.spriteName = "img_velvovan2_inventory_img_icon_22";
			sword.spriteName = "24_inven";
			break;
		case "sword23":
			bg.spriteName = "img_velvovan2_inventory_img_icon_23";
			sword.spriteName = "23_inven";
			break;
		case "sword24":
			bg.spriteName = "img_velvovan2_inventory_img_icon_24";
			sword.spriteName = "25_inven";
			break;
		case "sword25":
			bg.spriteName = "img_velvovan2_inventory_img_icon_25";
			sword.spriteName = "22_inven";
			break;
		case "sword26":
			bg.spriteName = "img_velvovan2_inventory_img_icon_26";
			sword.spriteName = "26_inven";
			break;
		default:
			break;
		}
		sword.MakePixelPerfect ();
		sword.transform.localScale = new Vector2 (0.4f, 0.4f);
		bg.MakePixelPerfect ();
		bg.transform.localScale = new Vector2 (1f, 1f);
	}

	private bool isDuplicatedIapIndex(int genIndex){
		for (int i = 0; i < lastIapIndex.Length; i ++) {
			if(lastIapIndex[i].Equals(genIndex)){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Maps each sword to achievement index 5 to 9; unknown names give 0.
	/// </summary>
	private int achievementIndexOf(string prefName){
		switch (prefName) {
		case "sword22":
			return 5;
		case "sword23":
			return 6;
		case "sword24":
			return 7;
		case "sword25":
			return 8;
		case "sword26":
			return 9;
		default:
			return 0;
		}
	}


}
