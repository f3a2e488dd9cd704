/*
 * Draws a sword for the gacha popup. getGacha sets tier weights from how many of swords 20, 23 and
 * 24 are owned, lets TanUtil.indexOfGacha pick a tier, then picks a sword inside that tier. The
 * chosen entry of sword is displayed, saved as owned under "sword" plus its index, checked by the
 * legend unlock checker and announced through eventSender. Swords 18 to 20 are also reported to
 * achievements.
 */
using UnityEngine;

public class GachaResult : MonoBehaviour {
    [System.Serializable]
    public struct SwordInfo {
        public string spriteName;
        public string name;
        public string degree;
        public string length;
    }

    public ThreeLegendChecker legendUnlockChecker;
    public SwordInfo[] sword;
    public UISprite sprite;
    public UILabel swordName;
    public UILabel degree;
    public UILabel length;
    public EventSender eventSender;
    public Color[] color;

    /// <summary>
    /// Tier indexes into the weight array.
    /// </summary>
    const int SUPER_LEGEND = 0;
    const int LEGEND = 1;
    const int UNIQUE = 2;
    const int NORMAL = 3;

    const int HOLLY = 18;
    const int DARK = 19;
    const int YINGYANG = 20;

    public GachaEventHandler evnetHandler;

    public void getGacha() {
        float[] probositions = new float[4];
        // Each weight set sums to 100. The super-legend weight falls from 3 to 0.5 to 0.1 as 0, 1,
        // then 2 or more of those swords are owned, and the freed share moves to the unique or
        // legend tier.
        switch (getHavingNumberOfThreeLegend()) {
            case 0:
                probositions[SUPER_LEGEND] = 3;
                probositions[LEGEND] = 4.5f;
                probositions[UNIQUE] = 32.5f;
                probositions[NORMAL] = 60;
                break;

            case 1:
                probositions[SUPER_LEGEND] = 0.5f;
                probositions[LEGEND] = 4.5f;
                probositions[UNIQUE] = 35;
                probositions[NORMAL] = 60;
                break;

            case 2:
                probositions[SUPER_LEGEND] = 0.1f;
                probositions[LEGEND] = 4.9f;
                probositions[UNIQUE] = 35;
                probositions[NORMAL] = 60;
                break;

            default:
                probositions[SUPER_LEGEND] = 0.1f;
                probositions[LEGEND] = 4.9f;
                probositions[UNIQUE] = 35;
                probositions[NORMAL] = 60;
                break;
        }
        int index = TanUtil.indexOfGacha(probositions);

        int indexOfSword = 0;
        // A legend draw picks one of 18, 19, 21 or 22; a super-legend draw picks one of 20, 23 or
        // 24, the same swords getHavingNumberOfThreeLegend counts.
        int[] legendDrop = { HOLLY, DARK, 21, 22 };
        int[] threeLegendDrop = { YINGYANG, 23, 24 };
        int threeLegendRandom = 0;
        switch (index) {
            case NORMAL:
                // Integer Random.Range excludes its upper bound: normal gives 1 to 8 and unique
                // gives 9 to 17.
                indexOfSword = Random.Range(1, 9);
                swordName.color = color[0];
                break;

            case UNIQUE:
                indexOfSword = Random.Range(9, 18);
                swordName.color = color[1];
                break;

            case LEGEND:
                threeLegendRandom = Random.Range(0, 4);
                indexOfSword = legendDrop[threeLegendRandom];
                swordName.color = color[2];
                break;

            case SUPER_LEGEND:
                threeLegendRandom = Random.Range(0, 3);
                indexOfSword = threeLegendDrop[threeLegendRandom];
                swordName.color = color[2];
                break;

            default:
                // An unmatched tier leaves indexOfSword at 0 and the name colour unchanged.
                break;
        }

        sprite.spriteName = sword[indexOfSword].spriteName;
        sprite.MakePixelPerfect();
        // MakePixelPerfect runs first, so the fivefold scaling applies to the size it sets.
        sprite.width *= 5;
        sprite.height *= 5;

        swordName.text = sword[indexOfSword].name;
        degree.text = sword[indexOfSword].degree;
        length.text = sword[indexOfSword].length;

        // Saved before the checker and the event run, so both see the new sword as owned.
        PrefManager.instance.setIntValue("sword" + indexOfSword, 1);
        legendUnlockChecker.checkUnlock();
        eventSender.sendEvent();

        reportSwordAchievement(indexOfSword);
    }

    void reportSwordAchievement(int indexOfSword) {
        // Achievement ids 6, 7 and 8 correspond to swords 18, 19 and 20; other swords report
        // nothing here.
        if (indexOfSword.Equals(HOLLY)) {
            SocialPlatformManager.Instance.ReportAchievementProgress(6, 100.0f);
        }

        if (indexOfSword.Equals(DARK)) {
            SocialPlatformManager.Instance.ReportAchievementProgress(7, 100.0f);
        }

        if (indexOfSword.Equals(YINGYANG)) {
            SocialPlatformManager.Instance.ReportAchievementProgress(8, 100.0f);
        }
    }

    public void onClick() {
        gameObject.SetActive(false);
    }

    public int getHavingNumberOfThreeLegend() {
        int numberOfLegend = 0;

        // Each owned sword adds 1, so the count runs from 0 to 3.
        numberOfLegend += PrefManager.instance.getIntValue("sword" + YINGYANG).Equals(1) ? 1 : 0;
        numberOfLegend += PrefManager.instance.getIntValue("sword" + 23).Equals(1) ? 1 : 0;
        numberOfLegend += PrefManager.instance.getIntValue("sword" + 24).Equals(1) ? 1 : 0;

        return numberOfLegend;
    }
}
