/*
 * Holds the UI icon that flying gacha items travel to, and the sprite shown when one arrives.
 */
using UnityEngine;

public class GachaIcon : MonoBehaviour {
    public UIWorldPos worldPos;
    public GameObject uiSprite;
}
