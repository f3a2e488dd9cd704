/*
 * Tracks the run's score and best score; the first instance becomes the static instance, bestScore
 * loads from the pref in Start, and only saveData persists it, never the current score.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

	public UILabel scoreText;
	public Saver saver;
	public QbRollingNumbers scoreRolling;
	public const string BEST_SCORE_PREF_NAME = "bestScore";

	private long score = 0;

	// highest socre var
	private long bestScore = 0;

	public static ScoreManager instance{ get; set;}
	void Awake () {
		if(instance == null){
			instance = GetComponent<ScoreManager>();
		}
	}

	void Start(){
		loadData ();
	}

	public void increaseSocre(){
		increaseScore (LevelManager.scoreIncreaseAmount);
	}

	public void increaseScore(long addition){
		score += addition;
		scoreRolling.MoveToTime(0, score);
		// Best follows live, e.g. best 200 and a score reaching 210 makes best 210.
		if (bestScore < score) {
			bestScore = score;			
		}
		
	}
	
	public long getScore(){
		return score;
	}
	
	public long getBestScore(){
		return bestScore; 
	}

	void loadData(){
		bestScore = PrefManager.instance.getLongValue (BEST_SCORE_PREF_NAME);
	}

	public void saveData(){
		PrefManager.instance.setLongValue (BEST_SCORE_PREF_NAME, bestScore);
	}
}
