/*
 * Legend sword selector: while the sword is not owned, lock icons show, the description is dimmed
 * and the in-app buy button appears; balloon and light mark it when it is the current character,
 * with a sound or toast for selection outcomes.
 */
using UnityEngine;

public class LegendSwordSelector : CharacterSelector {

	public GameObject[] lockIcon;

	public GameObject selectBalloon;

	public GameObject selectLight;

	public UILabel description;

	public GameObject buyInappButton;

	public override void update(){
		
		for (int i=0; i<lockIcon.Length; i++)
		{
			lockIcon[i].SetActive (!isHave ());
		}

		if (!isHave ()) {
			description.alpha = 0.3f;
			buyInappButton.SetActive(true);
		} else {
			description.alpha = 1f;
			buyInappButton.SetActive(false);
		}

		selectBalloon.SetActive (isThisCurrentCharacter ());
		selectLight.SetActive (isThisCurrentCharacter ());
	}
	
	protected override void onSelectSuccess(){
		selectBalloon.SetActive (true);
		selectLight.SetActive (true);
		SoundManager.instance.playEffect ("changeSword", false, false);
	}
	
	protected override void onSelectFail(){
		ToastMessenger.instance.toast ("Don't have", " ");
	}
}
