/*
 * Shows the intro for the current stage. Start reads the stage number from prefs, looks up its
 * placement in EnemyPlacer, and labels and colors the texts as a normal stage or a boss stage,
 * depending on whether any boss placements exist. playAnim blocks the touch pad and, after timed
 * delays, shows the description objects and plays a sound. onAnimEnd hides them and unblocks
 * input.
 */
using UnityEngine;

public class StageDescripter : MonoBehaviour {
	public GameObject des;
	public GameObject sub;
	public UILabel stageLabel;
	public UILabel stageDesLabel;
	public UILabel goalLabel;
	public UILabel goalAnimLabel;
	public TouchPad touchPad;

	// Use this for initialization
	void Start () {
		int currStage = PrefManager.instance.getIntValue ("currStage");
		stageLabel.text = currStage.ToString();

		// Stage numbers start at 1, so the placement list is indexed with currStage minus 1; a
		// stored 0 would be out of range.
		EnemyPlacer.Stage stage = EnemyPlacer.instance.place[currStage - 1];

		if (stage.bossPlace.Length.Equals(0)) {
			stageLabel.color = TanUtil.getColorBaseFloat (230, 230, 230, 255);
			stageDesLabel.text = "STAGE";
			stageDesLabel.color = TanUtil.getColorBaseFloat (230, 230, 230, 255);
			goalLabel.text = "KILL ALL ENEMIES";
			goalLabel.color = TanUtil.getColorBaseFloat (230, 230, 230, 255);
			goalAnimLabel.text = "KILL ALL ENEMIES";
			// The animated goal label starts fully transparent on normal stages but opaque on boss
			// stages.
			goalAnimLabel.color = TanUtil.getColorBaseFloat (230, 230, 230, 0);
		} else {
			stageLabel.color = TanUtil.getColorBaseFloat (0, 201, 247, 255);
			stageDesLabel.text = "BOSS";
			stageDesLabel.color = TanUtil.getColorBaseFloat (0, 201, 247, 255);
			goalLabel.text = "KILL ALL BOSS";
			goalLabel.color = TanUtil.getColorBaseFloat (0, 201, 247, 255);
			goalAnimLabel.text = "KILL ALL BOSS";
			goalAnimLabel.color = TanUtil.getColorBaseFloat (0, 201, 247, 255);
		}
	}

	public void playAnim(){
		touchPad.isUIOn = true;
		// The objects appear 0.58 s after this call and the sound follows 0.5 s later, about 1.08
		// s in.
		Invoke ("play", 0.58f);
	}

	private void play(){
		des.SetActive (true);
		sub.SetActive (true);



		Invoke ("playSound", 0.5f);
	}

	private void playSound(){
		SoundManager.instance.playEffect ("openGacha", false, false);
	}

	public void onAnimEnd(){
		touchPad.isUIOn = false;
		des.SetActive (false);
		sub.SetActive (false);

	}
}
