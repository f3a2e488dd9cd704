/*
 * Records the turns passed to genShurikenOn in a list; onTurnChanged leaves that list untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternGenDelegator : MonoBehaviour {

	public PatternGenerator generator; //edit on unity

	private List<long> genTurns = new List<long>();

	public void genShurikenOn(long turn){
		genTurns.Add (turn);
	}

	public void onTurnChanged(){
		
	}
}
