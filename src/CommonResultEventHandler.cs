/*
 * Extends the result screen: after the base reporting in Start, shows the score, keeps the larger
 * of the stored and current best score, and shows the coin total.
 */
using UnityEngine;


public class CommonResultEventHandler : ResultEventHandler {


	public UILabel scoreLabelRolling;
	public UILabel bestScoreLabel;
	public UILabel currentCoinLabel;

	public string coinResultCollectorId;

	protected override void Start(){
		base.Start ();	
		scoreLabelRolling.text = result.getScore (reportLeaderBoardId).ToString();
		setViewAndSaveBestScore ();
		setViewCurrentCoin ();
	}

	protected virtual void setViewAndSaveBestScore(){
		long bestScore = PrefManager.instance.getLongValue("bestScore");
		long score = result.getScore (reportLeaderBoardId);
		// Keeps the larger value, e.g. stored 300 and score 450 gives 450, which is written back
		// below.
		bestScore = (bestScore >= score) ? bestScore :  score;
		bestScoreLabel.text = bestScore.ToString();
		PrefManager.instance.setLongValue("bestScore", bestScore);
	}

	protected virtual void setViewCurrentCoin(){
		long getCoin = result.getScore (coinResultCollectorId);
		long currentCoin = PrefManager.instance.getLongValue("coin");
		// For display only; this total is not saved here.
		long total = currentCoin + getCoin;
		currentCoinLabel.text = total.ToString ();
	}
}
