/*
 * Static balance values: fixed attack intervals, linear per-stage enemy stats and coin rewards,
 * linear per-level player stats, and upgrade prices that grow with the square of the level and
 * return -1 past the max level.
 */
using UnityEngine;

public class LevelDesign : MonoBehaviour {


	//Tap Character Setting
	public static float getNormalAttackInterval(){
		return 1.0f;
	}
	
	public static float getSpeedAttackInterval(){
		return 1.2f;
	}
	
	public static float getDoubleAttackInterval(){
		return 1.4f;
	}
	
	public static float getPatternAttackInterval(){
		return 1.8f;
	}

	public static float getPatternBossAttackInterval(){
		return 3.0f;
	}
	
	public static float getTeleportBossAttackInterval(){
		return 0.8f;
	}
	
	public static float getSummonerBossAttackInterval(){
		return 2.4f;
	}
	
	public static float getSwordAuraBossAttackInterval(){
		return 1.6f;
	}

	//Stage Setting
	public static float getGachaProb(){
		return 4.0f;
	}

	public static long getEnemyAttack( int stage){
		long firstStageAttack = 90;	
		long amountToUp = 3;		
		// Stage 1 gives 90 and each stage adds 3, e.g. stage 10 gives 117.
		long result = firstStageAttack + amountToUp * (stage-1);
		return result;
	}

	public static long getBossEnemyAttack(int stage){
		int ratio = 3;
		// Scales the stage, not the attack: stage 2 gives getEnemyAttack(6) = 105.
		return getEnemyAttack (stage*ratio);
	}

	public static long getCoinAmount(int stage){
		long firstStageCoin = 10;	
		long amountToUp = 5;		
		long result = firstStageCoin + amountToUp * (stage-1);
		return result;
	}

	public static long getBossEnemyHealth(int stage){
		int ratio = 6;
		// Stage 2 boss: 115 * 6 = 690.
		return getEnemyHealth (stage) * ratio;
	}

	public static long getBeastEnemyHealth(int stage){
		int ratio = 10;
		return getEnemyHealth (stage) * ratio;
	}

	public static long getEnemyHealth(int stage){
		long firstStageHealth = 100;	
		long amountToUp = 15;		
		long result = firstStageHealth + amountToUp * (stage-1);
		return result;
	}

	//Upgrade Stat Setting

	public static float getDragRange(int level){
		float minRange = 9.0f;
		float maxRange = 11.5f;
		float maxLevel = getDragRangeMaxLevel ();
		// Linear from 9.0 at level 1 to 11.5 at the max level 50, e.g. level 26 gives 9 + 2.5 / 49
		// * 25 ≈ 10.28.
		float result = minRange + (maxRange - minRange) / (maxLevel - 1) * (level - 1);
		return result;
	}

	public static long getHealth(int level){
		long minHealth = 100;
		long amountToUp = 10;
		long result = minHealth + amountToUp * (level - 1);
		return result;
	}

	public static long getAttack(int level){
		long minAttack = 101;
		long amountToUp = 3;
		long result = minAttack + amountToUp * (level - 1);
		return result;
	}

	public static int getDragRangePrice(int nextLevel, int maxLevel, int dragRangeFirstPrice){
	
		// -1 means the max level is reached; HealthUIUpdater shows it as MAX.
		if (nextLevel > maxLevel) {
			return -1;
		}
		float ratio = 100;
		// First price plus ratio times (nextLevel - 2) squared, so level 2 costs exactly the first
		// price; level 5 costs 30 + 100 * 9 = 930.
		int result = dragRangeFirstPrice + (int)(ratio * Mathf.Pow(nextLevel-2, 2));
		return result;
	}

	public static int getHealthPrice(int nextLevel, int maxLevel, int healthFirstPrice){
		
		if (nextLevel > maxLevel) {
			return -1;
		}
		float ratio = 50;
		// With ratio 50, health level 12 costs 10 + 50 * 100 = 5010.
		int result = healthFirstPrice + (int)(ratio * Mathf.Pow(nextLevel-2, 2));
		return result;
	}

	public static int getAttackPrice(int nextLevel, int maxLevel, int attackFirstPrice){
		
		if (nextLevel > maxLevel) {
			return -1;
		}
		float ratio = 50;
		int result = attackFirstPrice + (int)(ratio * Mathf.Pow(nextLevel-2, 2));
		return result;
	}

	public static int getDragRangeMaxLevel(){
		return 50;
	}

	public static int getHealthMaxLevel(){
		return 100;
	}

	public static int getAttackMaxLevel(){
		return 100;
	}

	public static int getDragRangeFirstPrice(){
		return 30;
	}

	public static int getHealthFirstPrice(){
		return 10;
	}

	public static int getAttackFirstPrice(){
		return 10;
	}

}
