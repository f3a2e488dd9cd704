using UnityEngine;

public class OneMoreChanceEventHandler : MonoBehaviour {

	public void continueGame(){
		showRewardVideo ();
	}

	public void showRewardVideo(){
	}

	public void endGame(){
		GameManager.instance.endGame ();
		}
}
