/*
 * Floating damage number: show places the label above a world point, sets the tween to rise one
 * unit, and picks color and font size by damage.
 */
using UnityEngine;

public class DamageLabel : MonoBehaviour {

	[System.Serializable]
	public struct Pivot{
		public long ChangeValue;
		public Color color;
		public int fontSize;
	}

	public Color defaultColor;
	public int defaultFontSize;
	public Pivot[] pivots;

	public Vector3 deltaPos;

	TextMesh thisLabel;
	Transform thisTrans;
	TweenPosition tweenPosition;

	void Awake(){
		thisLabel = GetComponent<TextMesh>();
		GetComponent<MeshRenderer> ().sortingOrder = 11;
		tweenPosition = GetComponent<TweenPosition>();
		thisTrans = transform;
	}

	public void show(long damage, Vector3 worldPos){
		thisTrans.position = worldPos + deltaPos;
		tweenPosition.from = thisTrans.position;
		tweenPosition.to = worldPos + deltaPos + Vector3.up * 1.0f;
		Color color = defaultColor;
		int fontSize = defaultFontSize;
		// Scans from the last pivot down and takes the first whose ChangeValue the damage reaches;
		// with pivots 100 and 500, damage 600 takes 500's style, 200 takes 100's, and 50 keeps the
		// default.
		for (int i = pivots.Length - 1; i >= 0; i--) {
			if(damage >= pivots[i].ChangeValue){
				color = pivots[i].color;
				fontSize = pivots[i].fontSize;
				break;				
			}
		}
		thisLabel.color = color;
		thisLabel.text = "-" + damage;
		thisLabel.fontSize = fontSize;
	}
}
