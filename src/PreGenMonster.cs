using UnityEngine;

public class PreGenMonster : MonoBehaviour {

	public SingleGenerator singleMonsterGen; // edit on unity
	public int numOfMonster;  // edit on unity
	public float interval; // edit on unity

	// Use this for initialization
	void Start () {
		Invoke ("preGen", 0.2f);
	}

	public void preGen(){
		for (int i = 0; i < numOfMonster; ++i) {
			
			Invoke ("delyedGen", i * interval);
		}
	}

	void delyedGen(){
		singleMonsterGen.genMonster ();
		singleMonsterGen.genMonster ();
		singleMonsterGen.genMonster ();
		singleMonsterGen.genMonster ();
	}
}
