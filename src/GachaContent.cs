/*
 * Runs the end-of-stage gacha screen. OnEnable picks which buttons to show from the stage outcome;
 * the clear button or a finished rewarded ad starts the box tween, and onBoxAnimEnd schedules the
 * box fade, a sparkle and the draw a fraction of a second apart. The draw in getGacha is gated by
 * StageResult.isItemGet, which it clears, so one earned item yields one sword. getGachaIndex picks
 * a rarity tier from the weights in prob, then a sword index inside that tier's range. The result
 * is saved as owned, shown, reported to achievements and passed to the FiveLegendChecker.
 */
using UnityEngine;

public class GachaContent : MonoBehaviour {
    public UISprite swordSprite;
    public GameObject swordSpiteBlur;
    public UILabel swordName;
    public UILabel swordLength;
    public UILabel swordDegree;
    public UILabel swordDescription;

    public GameObject AdsButton;
    public GameObject gachaButton;
    public GameObject clearXButton;
    public GameObject failXButton;
    public GameObject resultContent;
    public GameObject textBaloon;
    public GameObject blinkAnim;
    public GameObject questionMark;
    public GameObject credit;
    public TweenPosition gachaBoxAnim;
    public UISpriteAnimation gachaBoxOpenAnim;
    public GameObject banjjack;

    bool didSeeAds = false;

    /// <summary>
    /// Rarity weights indexed by normal, unique and legend; each set assigned in this class sums to
    /// 100, e.g. 97 + 2.95 + 0.05.
    /// </summary>
    private float[] prob = new float[] { 97, 2.95f, 0.05f};
    /// <summary>
    /// Inclusive sword-index ranges per tier: normal 1–11, unique 12–21, legend 22–26.
    /// </summary>
    private readonly int indexOfStartNormal = 1;
    private readonly int indexOfEndNormal = 11;
    private readonly int indexOfStartUnique = 12;
    private readonly int indexOfEndUnique = 21;
    private readonly int indexOfStartLegend = 22;
    private readonly int indexOfEndLegend = 26;

    private const int normal = 0;
    private const int unique = 1;
    private const int legend = 2;

    /// <summary>
    /// The five legend indexes; getGacha maps them to achievement ids 5 to 9, and hasLegend checks
    /// whether any is owned.
    /// </summary>
    private const int INDEX_SWORD_IZANAMI = 22;
    private const int INDEX_SWORD_SUNWUKONG = 23;
    private const int INDEX_SWORD_SAIN = 24;
    private const int INDEX_SWORD_YINGYANG = 25;
    private const int INDEX_SWORD_IZANAGI = 26;

    private readonly int HAVE = 1;

    void OnEnable() {
        // A cleared stage offers the free gacha button; a failed stage offers the rewarded-ad
        // button and the fail close button instead.
        if (StageResult.isSuccess) {
            gachaButton.SetActive(true);
            AdsButton.SetActive(false);
            clearXButton.SetActive(false);
            failXButton.SetActive(false);
        }
        else {
            gachaButton.SetActive(false);
            AdsButton.SetActive(true);
            clearXButton.SetActive(false);
            failXButton.SetActive(true);
        }
    }

    public void getGachaOnClear() {
        gachaButton.SetActive(false);
        onStartGachaAnim();
    }

    public void onStartGachaAnim() {
        // Does nothing unless the stage granted an item, so both the clear button and the ad
        // reward path depend on this flag.
        if (StageResult.isItemGet) {
            gachaBoxAnim.ResetToBeginning();
            gachaBoxAnim.PlayForward();

            SoundManager.instance.playEffect("gacha");
        }
    }

    public void onBoxAnimEnd() {
        gachaBoxOpenAnim.enabled = true;

        gachaBoxOpenAnim.ResetToBeginning();
        gachaBoxOpenAnim.Play();
        // Each delay counts from this call: box fade at 0.1 s, sparkle at 0.2 s and draw at 0.3 s,
        // regardless of the order the calls are written in.
        Invoke("playBoxAnim", 0.1f);
        Invoke("getGacha", 0.3f);
        Invoke("onBanJjack", 0.2f);
    }

    void onBanJjack() {
        banjjack.SetActive(true);
    }


    public void getGacha() {
        // isItemGet is cleared further down, so a repeat call after a draw returns without
        // drawing.
        if (StageResult.isItemGet) {
            int indexOfRandomGacha = getGachaIndex();

            setSwordSprite(indexOfRandomGacha);
            setSwordNameColor(indexOfRandomGacha);

            swordName.text = SwordItemInfo.instance.swords[indexOfRandomGacha].name;
            swordDegree.text = SwordItemInfo.instance.swords[indexOfRandomGacha].degree + "˚";
            swordLength.text = SwordItemInfo.instance.swords[indexOfRandomGacha].length.ToString("N2") + "M";
            swordDescription.text = SwordItemInfo.instance.swords[indexOfRandomGacha].des;

            // Ownership is saved as the HAVE value under the pref name ItemInfo gives for the
            // drawn index.
            PrefManager.instance.setIntValue(ItemInfo.getPrefName(indexOfRandomGacha), HAVE);

            blinkAnim.SetActive(true);
            TweenAlpha tween = blinkAnim.GetComponent<TweenAlpha>();
            tween.ResetToBeginning();
            tween.PlayForward();

            swordSpiteBlur.SetActive(false);
            questionMark.SetActive(false);

            StageResult.isItemGet = false;

            SoundManager.instance.playEffect("openGacha");
            TanUtil.setUIButtonDisable(gachaButton.GetComponent<UIButton>());

            TweenRotation swordSpriteTween = swordSprite.GetComponent<TweenRotation>();
            swordSpriteTween.ResetToBeginning();
            swordSpriteTween.PlayForward();

            switch(indexOfRandomGacha) {
                case INDEX_SWORD_IZANAMI:
                    SocialPlatformManager.Instance.ReportAchievementProgress(5, 100.0f);
                break;
                case INDEX_SWORD_SUNWUKONG:
                    SocialPlatformManager.Instance.ReportAchievementProgress(6, 100.0f);
                break;
                case INDEX_SWORD_SAIN:
                    SocialPlatformManager.Instance.ReportAchievementProgress(7, 100.0f);
                break;
                case INDEX_SWORD_YINGYANG:
                    SocialPlatformManager.Instance.ReportAchievementProgress(8, 100.0f);
                break;
                case INDEX_SWORD_IZANAGI:
                    SocialPlatformManager.Instance.ReportAchievementProgress(9, 100.0f);
                break;
            }

            // Looked up by tag on every draw, so the scene needs an object tagged "LegendChecker"
            // that carries a FiveLegendChecker.
            GameObject.FindGameObjectWithTag("LegendChecker").GetComponent<FiveLegendChecker>().checkAndUnlockHattori();

            // The clear close button only comes back after a cleared stage; after a failed stage,
            // failXButton stays shown from OnEnable.
            if (StageResult.isSuccess) {
                clearXButton.SetActive(true);
            }
        }
    }

    void playBoxAnim() {
        TweenAlpha alpha = gachaBoxAnim.GetComponent<TweenAlpha>();
        TweenScale scale = gachaBoxAnim.GetComponent<TweenScale>();

        alpha.ResetToBeginning();
        scale.ResetToBeginning();

        alpha.PlayForward();
        scale.PlayForward();
    }

    void setSwordSprite(int indexOfRandomGacha) {
        swordSprite.spriteName = ItemInfo.getUISpriteName(indexOfRandomGacha);
        swordSprite.MakePixelPerfect();

        // Indexes up to 11 (the normal tier) tilt to -45 degrees at scale 2; higher indexes tilt
        // to 45 degrees at scale 1.7.
        if (indexOfRandomGacha <= 11) {
            swordSprite.GetComponent<TweenRotation>().to = new Vector3(0, 0, -45);
            swordSprite.transform.localScale = Vector2.one * 2;
        }
        else {
            swordSprite.GetComponent<TweenRotation>().to = new Vector3(0, 0, 45);
            swordSprite.transform.localScale = Vector2.one * 1.7f;
        }
    }

    void setSwordNameColor(int indexOfRandomGacha) {
        // The thresholds give four name colours: 22 and above, 13 to 21, 7 to 12, and 1 to 6.
        if (indexOfRandomGacha >= INDEX_SWORD_IZANAMI) {
            swordName.color = TanUtil.getColorBaseFloat(185, 36, 255, 255);
        }
        else if (indexOfRandomGacha > 12) {
            swordName.color = TanUtil.getColorBaseFloat(90, 129, 255, 255);
        }
        else if (indexOfRandomGacha > 6) {
            swordName.color = TanUtil.getColorBaseFloat(90, 173, 37, 255);
        }
        else {
            swordName.color = TanUtil.getColorBaseFloat(230, 230, 230, 255);
        }
    }

    int getGachaIndex() {
        // The first gacha on stage 3 uses boosted weights (89, 7.9, 3.1) and records
        // "isThirdStageGacha" so this happens once. Otherwise, a player who owns no legend sword
        // gets 95, 2.9 and 2.1.
        if (PrefManager.instance.getIntValue("currStage").Equals(3)
            && PrefManager.instance.getIntValue("isThirdStageGacha").Equals(0)) {
            prob[normal] = 89;
            prob[unique] = 7.9f;
            prob[legend] = 3.1f;
            PrefManager.instance.setIntValue("isThirdStageGacha", 1);
        }
        else if (!hasLegend()) {
            prob[normal] = 95;
            prob[unique] = 2.9f;
            prob[legend] = 2.1f;
        }

        int indexOfGacha = TanUtil.indexOfGacha(prob);

        // Starts at 1, so a tier index that matches no case still yields the first normal sword.
        int indexOfRandomGacha = 1;

        switch (indexOfGacha) {
            case normal:
                // Integer Random.Range excludes its upper bound, hence the +1; this line draws 1
                // to 11.
                indexOfRandomGacha = Random.Range(indexOfStartNormal, indexOfEndNormal + 1);
                break;
            case unique:
                indexOfRandomGacha = Random.Range(indexOfStartUnique, indexOfEndUnique + 1);
                break;
            case legend:
                indexOfRandomGacha = Random.Range(indexOfStartLegend, indexOfEndLegend + 1);
                break;
        }

        return indexOfRandomGacha;
    }

    bool hasLegend() {
        bool result = false;

        // The result is true if any of the five legend swords is stored as HAVE.
        result |= PrefManager.instance.getIntValue("sword" + INDEX_SWORD_IZANAMI).Equals(HAVE) ? true : false;
        result |= PrefManager.instance.getIntValue("sword" + INDEX_SWORD_SUNWUKONG).Equals(HAVE) ? true : false;
        result |= PrefManager.instance.getIntValue("sword" + INDEX_SWORD_SAIN).Equals(HAVE) ? true : false;
        result |= PrefManager.instance.getIntValue("sword" + INDEX_SWORD_YINGYANG).Equals(HAVE) ? true : false;
        result |= PrefManager.instance.getIntValue("sword" + INDEX_SWORD_IZANAGI).Equals(HAVE) ? true : false;

        return result;
    }

    /// <summary>
    /// Swaps this panel for the result panel and the credit, then shows an interstitial ad.
    /// </summary>
    public void goResult() {
        resultContent.SetActive(true);
        gameObject.SetActive(false);
        credit.SetActive(true);
        C_AD.instance.ShowInterstitialAd();
    }

    public void showRewardAd() {
        // didSeeAds is set after the first call and is not reset on re-enable, so this component
        // shows at most one rewarded video.
        if (!didSeeAds) {
            UIButton button = AdsButton.GetComponent<UIButton>();
            textBaloon.SetActive(false);
            TanUtil.setUIButtonDisable(button);
            // The delegate calls onRewardAfterSeeingADS by name, and that starts the box animation
            // only if isItemGet is still set.
            C_AD.instance.ShowRewardedVideo(new EventDelegate(this, "onRewardAfterSeeingADS"));
            SoundManager.instance.stopBgm();
            didSeeAds = true;
        }
    }

    public void onRewardAfterSeeingADS() {
        onStartGachaAnim();
    }
}
