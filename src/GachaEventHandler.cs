/*
 * Guards a gacha popup: each time it is enabled, only the first onGachaGet shows the animation,
 * draws through GachaResult and plays the configured sound. Closing the popup hides both the
 * animation and the popup.
 */
using UnityEngine;

public class GachaEventHandler : MonoBehaviour {
    public GameObject gachaAnim;
    public GachaResult gachaResult;
    public string gachaSoundName;
    bool didGacha;

    void OnEnable() {
        // Resetting here lets each reopening of the popup allow one more draw.
        didGacha = false;
    }

    public void onGachaGet() {
        if (!didGacha) {
            didGacha = true;
            gachaAnim.SetActive(true);
            gachaResult.getGacha();
            SoundManager.instance.playEffect(gachaSoundName);
        }
    }

    public void onBackButtonClick() {
        gachaAnim.SetActive(false);
        gameObject.SetActive(false);
    }

    public void endGachaAnim() {
        onBackButtonClick();
    }
}
