using UnityEngine;

/// <summary>
/// Counts turns: a turn ends when the samurai's attack ends.
/// </summary>
public class TurnManager : MonoBehaviour {

	public delegate void OnTurnChange(long turn);
	public OnTurnChange onTurnChange;
	public EventDelegate[] turnListeners;

	private long turn = 0;

	public long getTurn(){
		return turn;
	}

	public void nextTurn(){
		turn++;
		if (onTurnChange != null) {
			onTurnChange (turn);
		}
		for (int i = 0; i < turnListeners.Length; i++) {
			turnListeners [i].Execute ();
		}
	}
}
