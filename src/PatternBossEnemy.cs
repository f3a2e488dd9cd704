/*
 * Configures the boss variant of PatternEnemy. It takes its attack interval from LevelDesign and
 * its pattern generator from a scene object, and on reset sets health and scale for the saved
 * stage.
 */
using UnityEngine;

public class PatternBossEnemy : PatternEnemy {
	// Use this for initialization
	protected override void Awake () {
		base.Awake ();

		attackInterval = LevelDesign.getPatternBossAttackInterval ();
		// Starting tick at the full interval follows the value just replacing whatever base.Awake
		// set.
		tick = attackInterval;


		//보스는 단독 생성이니까
		patternGenerator = GameObject.Find ("BossPatternGenerator").GetComponent<PatternGenerator>();
	}


	public override void onReset(){
		base.onReset ();

		int stage = PrefManager.instance.getIntValue ("currStage");
		hp = LevelDesign.getBossEnemyHealth (stage);
		currHp = hp;

		//scale
		float scale = EnemyPlacer.instance.place [stage - 1].bossScale;
		thisTrans.parent.transform.localScale = new Vector2 (scale,scale);
		resetStatusBar ();
	}
}
