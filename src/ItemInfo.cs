/*
 * Maps a sword index to its pref key and sprite name: 3 gives "sword3" and "3_inven".
 */
using UnityEngine;

public class ItemInfo : MonoBehaviour {

	public static string getPrefName(int index){
		return "sword" + index;
	}

	public static string getUISpriteName(int index){
		return index + "_inven";
	}
}
