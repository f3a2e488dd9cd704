/*
 * Offers a rewarded video; its callback, found by the method name string, revives the
 * Player-tagged Samurai and resumes the game.
 */
using UnityEngine;

public class OneMoreChanceEventHandler : MonoBehaviour {

	public void continueGame(){
		showRewardVideo ();
	}

	public void showRewardVideo(){
		C_AD.instance.ShowRewardedVideo(new EventDelegate(this, "onRewardAfterSeeingADS"));
	}

	public void onRewardAfterSeeingADS(){
		GameObject.FindGameObjectWithTag("Player").GetComponent<Samurai>().revive();
		GameManager.instance.restoreGame(true);
	}

	public void endGame(){
		GameManager.instance.endGame ();
		}
}
