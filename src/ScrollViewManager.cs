/*
 * Drives the character carousel: Start hooks scaleUp to UICenterOnChild.onCenter and tints each
 * sprite white if its "character<i>" pref is 1, else black; on each centering the previous item is
 * reset, the new one enlarged and animated, and name, type and select button updated.
 */
using UnityEngine;

public class ScrollViewManager : MonoBehaviour {

	public UICenterOnChild uiCenterOnChild;
	public UILabel chracterName;
	public UILabel chracterType;
	public UIButton selectButton;
	GameObject previousCenteredObj = null;

	public UISprite[] characterSprites;
	const string CHARACTER_SPRITE = "CharacterSprite";
	const string QUESTION = "???";
	public float scaleUpSize = 1.3f;
	// Use this for initialization
	void Start () {
		uiCenterOnChild.onCenter = scaleUp;
		refreshFromPref ();
	}

	public void refreshFromPref(){
		for (int i = 0; i < characterSprites.Length; i++) {
			if(PrefManager.instance.getIntValue("character"+ i).Equals(1)){
				characterSprites[i].color = Color.white;
			}
			else{
				characterSprites[i].color = Color.black;
				
			}
		}
	}


	void scaleUp(GameObject centeredObj){
		// Null only on the first centering.
		if (previousCenteredObj != null) {
			previousCenteredObj.GetComponentInChildren<TweenPosition>().enabled = false;
			previousCenteredObj.transform.localScale = Vector2.one;
		}
		centeredObj.transform.localScale = new Vector2 (scaleUpSize, scaleUpSize);
		centeredObj.GetComponentInChildren<TweenPosition>().enabled = true;


		// Locked characters show "???" and hide the select button so they cannot be picked.
		if(PrefManager.instance.getIntValue("character"+ getCenteredObjIndex()).Equals(1)){
			chracterName.text = CharacterData.instance.infos[getCenteredObjIndex()].characterName;
			selectButton.gameObject.SetActive(true);
			
		}
		else{
			chracterName.text = QUESTION;
			selectButton.gameObject.SetActive(false);
		}

		// The type label is shown even for locked characters; a type with no case leaves the label
		// unchanged.
		setChracterTypeLabel (CharacterData.instance.infos [getCenteredObjIndex ()].type);
		 
		previousCenteredObj = centeredObj;

	}

	void setChracterTypeLabel(CharacterType type){
		switch (type) {
			case CharacterType.NORMAL:
			chracterType.text = "NORMAL";
			chracterType.color = CharacterData.instance.normal;
			break;
			
			case CharacterType.UNIQUE:
			chracterType.text = "UNIQUE";
			chracterType.color = CharacterData.instance.unique;
			break;
			
			case CharacterType.LEGEND:
			chracterType.text = "LEGEND";
			chracterType.color = CharacterData.instance.legend;
			break;
		}
	}

	/// <summary>
	/// Index i links characterSprites[i], the pref "character" plus i and CharacterData infos[i],
	/// so those orders must match; it compares the centered object's transform ID with each
	/// sprite's parent and returns -1 when none matches.
	/// </summary>
	public int getCenteredObjIndex(){
		int centeredObjectInstanceID = uiCenterOnChild.centeredObject.transform.GetInstanceID ();
		for (int i = 0; i < characterSprites.Length; i++) {
			if (characterSprites [i].transform.parent.transform.GetInstanceID ().Equals (centeredObjectInstanceID)) {
				return i;
			}
		}
		return -1;

	}
}
