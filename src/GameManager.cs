using UnityEngine;

/// <summary>
/// Runs a stage: the tutorial on the first play, the start, pause and restore, and the end.
/// </summary>
public class GameManager : MonoBehaviour {

	public static GameManager instance { get; set; }

	public delegate void OnGameStateChange(GameState state);
	public OnGameStateChange onGameStateChange;

	public TouchPanel touchPanel;
	public StageDescripter stageDescripter;
	public VisualGuide[] visualGuides;
	public float startDelay = 0.5f;
	public float rewardDelay = 2.0f;

	public bool doingTutorial;
	public bool isEndGame;
	private GameState state = GameState.PAUSE;

	void Awake(){
		instance = this;
		StageResult.isSuccess = false;
		StageResult.isItemGet = false;
	}

	void Start(){
		touchPanel.onUIOn ();
		if (PrefManager.instance.getIntValue ("didTutorial").Equals (0)) {
			doingTutorial = true;
			WindowManager.instance.show (WindowManager.TUTORIAL);
		} else {
			startGame (startDelay);
		}
	}

	public bool isGameStateIdle(){
		return state == GameState.IDLE;
	}

	private void changeState(GameState newState){
		state = newState;
		if (onGameStateChange != null) {
			onGameStateChange (state);
		}
	}

	public void startGame(float delay){
		Invoke ("play", delay);
	}

	private void play(){
		changeState (GameState.IDLE);
		touchPanel.onUIOff ();
		stageDescripter.playAnim ();
		SoundManager.instance.playBgm ();
	}

	/// <summary>
	/// The visual guides that are due show once the tutorial window closes.
	/// </summary>
	public void onHideTutorial(){
		for (int i = 0; i < visualGuides.Length; i++) {
			visualGuides [i].show ();
		}
	}

	public void pauseGame(){
		if (!isGameStateIdle ()) {
			return;
		}
		Time.timeScale = 0;
		changeState (GameState.PAUSE);
		touchPanel.onUIOn ();
		WindowManager.instance.show (WindowManager.PAUSE);
	}

	public void restoreGame(bool hideWindows){
		if (hideWindows) {
			WindowManager.instance.hideAll ();
		}
		Time.timeScale = 1;
		changeState (GameState.IDLE);
		touchPanel.onUIOff ();
	}

	/// <summary>
	/// The stage is over. The reward window follows when a gacha box was found; else the result.
	/// </summary>
	public void endGame(){
		if (isEndGame) {
			return;
		}
		isEndGame = true;
		changeState (GameState.END);
		touchPanel.onUIOn ();
		Invoke ("showReward", rewardDelay);
	}

	private void showReward(){
		WindowManager.instance.show (StageResult.isItemGet ? WindowManager.GACHA : WindowManager.RESULT);
	}

	/// <summary>
	/// Leaving the stage for another scene: time runs again, and after a win the next stage opens.
	/// </summary>
	public void onGameSceneChange(){
		Time.timeScale = 1;
		if (StageResult.isSuccess) {
			StageResult.isSuccess = false;
			openNextStage ();
		}
	}

	private void openNextStage(){
		int nextStage = Mathf.Min (PrefManager.instance.getIntValue ("currStage") + 1, EnemyPlacer.instance.place.Length);
		PrefManager.instance.setIntValue ("currStage", nextStage);
		if (PrefManager.instance.getIntValue ("challengeStage") < nextStage) {
			PrefManager.instance.setIntValue ("challengeStage", nextStage);
		}
	}
}
