/*
 * Sprite-based bar: setting Value wraps it into 0 to 1, resizes the foreground width as a fraction
 * of its Awake size, then raises onValueChangedEvent.
 */
using UnityEngine;

public class Slider : MonoBehaviour {

	public SpriteRenderer foreGround;
	public SpriteRenderer backGround;
	public UnityEngine.Events.UnityEvent onValueChangedEvent;

	private Color fgOrigin;
	private Color bgOrigin;

	float value = 0;
	public float Value {
		get {
			return value;
		}
		set {
			onValueChanged(value);
			onValueChangedEvent.Invoke();
		}
	}

	Vector2 foreGroundSize;

	void Awake(){
		foreGroundSize = foreGround.size;
		fgOrigin = foreGround.color; 
		bgOrigin = backGround.color;
	}
	
	protected virtual void onValueChanged(float value){
		// Keeps the fraction, e.g. 1.5 becomes 0.5 and -0.3 becomes 0.3; exactly 1.0 stays full.
		if (value > 1.0f) {
			value -= (int)value;		
		} else if (value < 0) {
			value = -value - (int)(-value);		
		}
		this.value = value;
		update ();
	}
	
	
	void update(){
		float width = foreGroundSize.x * value;
		
		foreGround.size = new Vector2 (width, foreGroundSize.y);
	}

	public void setVisible(bool isVisible){
		if (isVisible) {
			foreGround.color = fgOrigin; 
			backGround.color = bgOrigin ;
		}
		else{
			// Hides by making both sprites transparent; the colors saved in Awake restore them.
			foreGround.color = Color.clear; 
			backGround.color = Color.clear;
		}
	}

}
