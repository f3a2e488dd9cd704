/*
 * Fades a set of guide sprites by 0.05 alpha on each turn change.
 */
using UnityEngine;

public class GuideTrajectoryOffer : MonoBehaviour {
    public SpriteRenderer[] sprites;

    public void onTurnChange() {
        // Only the first sprite's alpha is checked, so fading stops for all sprites once it
        // reaches 0; starting from 1, that takes 20 turns.
        if(sprites[0].color.a <= 0) {
            return;
        }

        for(int i=0; i<sprites.Length; ++i) {
            Color color = sprites[i].color;
            color.a -= 0.05f;
            sprites[i].color = color;
        }
    }	
}
