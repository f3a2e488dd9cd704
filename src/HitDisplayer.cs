/*
 * Counts kills within a turn; on a turn change it shows a "N hit" label whose color and scale
 * target grow with the count, then resets the count, and onAnimEnd hides the display again.
 */
using UnityEngine;

public class HitDisplayer : MonoBehaviour {

	public UISprite sprite;
	public UILabel label;
	public GameObject displayGo;
	public Transform displayTrans;
	public TweenScale labelAnim;
	private int thisTurnKill = 0;

	public void display(){

		// Tiers: 15 or more is red at 3x, 7 to 14 purple at 2x, 1 to 6 cyan at 1.4x; zero kills
		// makes label and sprite fully transparent and does not activate the display.
		if (thisTurnKill >= 15) {
			displayGo.SetActive (true);
			label.color = TanUtil.getColorBaseFloat (240, 49, 49, 255);
			sprite.color = TanUtil.getColorBaseFloat (240, 49, 49, 255);
			labelAnim.to  = new Vector3(3f, 3f, 3f);
		} else if (thisTurnKill >= 7) {
			displayGo.SetActive (true);
			label.color = TanUtil.getColorBaseFloat (222, 98, 234, 255);
			sprite.color = TanUtil.getColorBaseFloat (222, 98, 234, 255);
			labelAnim.to  = new Vector3(2f, 2f, 2f);
		} else if(thisTurnKill.Equals(0)){
			label.color = TanUtil.getColorBaseFloat (0, 0, 0, 0);
			sprite.color = TanUtil.getColorBaseFloat (0, 0, 0, 0);
			labelAnim.to  = new Vector3(2f, 2f, 2f);
		}else {
			displayGo.SetActive (true);
			label.color = TanUtil.getColorBaseFloat (0, 227, 230, 255);
			sprite.color = TanUtil.getColorBaseFloat (0, 227, 230, 255);
			labelAnim.to  = new Vector3(1.4f, 1.4f, 1.4f);
		}

		label.text = thisTurnKill + " hit";
	}

	public void onTurnChange(){
		// display must run before the reset, or it would always show zero hits.
		display ();
		thisTurnKill = 0;
	}

	public void reportKill(){
		thisTurnKill ++;
	}

	public void onAnimEnd(){
		displayGo.SetActive (false);
	}
}
