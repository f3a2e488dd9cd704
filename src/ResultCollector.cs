/*
 * Sums scores per id for one stage, in memory only: earnScore adds to the running total, a total
 * reads as 0 until first earned, and a total can go to a leaderboard.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a stage earned, by id.
/// </summary>
public class ResultCollector : MonoBehaviour {

	private Dictionary<string, long> scores = new Dictionary<string, long> ();

	public void earnScore(string id, long amount){
		scores [id] = getScore (id) + amount;
	}

	public long getScore(string id){
		long score;
		return scores.TryGetValue (id, out score) ? score : 0;
	}

	public virtual void reportScoreToLeaderBoard(string id){
		SocialPlatformManager.Instance.ReportScore (id, getScore (id));
	}

	public virtual void save(){
	}
}
