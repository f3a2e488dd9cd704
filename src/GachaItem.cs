/*
 * Animates a dropped gacha item. After spawning it rises and drifts; then its child sprite flies
 * in world space to the GachaIcon's position; when it disappears, the icon's sprite is revealed.
 */
using UnityEngine;

public class GachaItem : Item {
    public TweenPosition moveAnim;
    public TweenScale moveScaleAnim;
    GachaIcon gachaIcon;
    float randomSpriteY;

    protected override void setAnimPos() {
        genTween2.from = thisTrans.position;
        // Float Random.Range includes both ends, so the target height is between 2 and 3.
        randomSpriteY = Random.Range(2f, 3f);

        genTween.to = new Vector3(0, randomSpriteY, 0);
        // The second tween moves the item one unit to the right of where it started.
        genTween2.to = new Vector3(thisTrans.position.x + 1, thisTrans.position.y, 0);
    }

    public override void onGenAnimEnd() {
        // gachaIcon is first assigned here, so onDisappearAnim must run after this method.
        gachaIcon = GameObject.FindGameObjectWithTag("GachaIcon").GetComponent<GachaIcon>();
        Vector3 worldPos = gachaIcon.worldPos.getWorldPosition();

        moveAnim.worldSpace = true;
        Transform childSprite = thisTrans.GetChild(0);
        moveAnim.from = childSprite.position;
        // Rotation is cleared after the start position is read, so the sprite flies upright.
        childSprite.rotation = Quaternion.identity;
        moveAnim.to = worldPos;

        moveAnim.ResetToBeginning();
        moveAnim.PlayForward();
        moveScaleAnim.ResetToBeginning();
        moveScaleAnim.PlayForward();
    }

    public void onDisappearAnim() {
        disappearTween.duration = 0.2f;
        disappearTween.delay = 0;
        disappearTween.ResetToBeginning();
        disappearTween.PlayForward();
        gachaIcon.uiSprite.SetActive(true);
    }
}
