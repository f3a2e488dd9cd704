/*
 * Static formulas for upgrades: drag range grows linearly with level, and health and attack equal
 * the level. Each price grows geometrically, and -1 is returned once the next level is past the
 * maximum.
 */
using UnityEngine;

public class UpgradeManager : MonoBehaviour {

	public static float getDragRange(int level){
		float baseDragRange = 9;
		float maxDragRange = 15;
		float maxDragLevel = 36;
		// Example: level 1 gives 9 and level 37 gives 15, with each level adding 6/36, about
		// 0.167.
		float currDragRange = baseDragRange+( (maxDragRange-baseDragRange) / maxDragLevel * (level-1));
		return currDragRange;
	}



	public static int getHealth(int level){
		return level;
	}

	public static int getAttack(int level){
		return level;
	}

	public static int getDragRangePrice(int nextLevel, int maxLevel, int dragRangeFirstPrice){
		if(nextLevel > maxLevel){
			return -1;
		}
		float exponentConstant = 1.2f;
		// The exponent starts at nextLevel minus 2, so buying level 2 costs the first price and
		// level 3 costs 1.2 times it, truncated.
		int price = (int)(dragRangeFirstPrice * Mathf.Pow(exponentConstant,(nextLevel - 2)));
		return price;
	}

	public static int getHealthPrice(int nextLevel, int maxLevel, int healthFirstPrice){
		if(nextLevel > maxLevel){
			return -1;
		}
		float exponentConstant = 1.08f;
		// Same curve as the drag range price, but with a gentler 1.08 factor.
		int price = (int)(healthFirstPrice * Mathf.Pow(exponentConstant,(nextLevel-2)));
		return price;
	}

	public static int getAttackPrice(int nextLevel, int maxLevel, int attackFirstPrice){
		if(nextLevel > maxLevel){
			return -1;
		}
		float exponentConstant = 1.08f;
		int price = (int)(attackFirstPrice * Mathf.Pow(exponentConstant,(nextLevel-2)));
		return price;
	}
}
