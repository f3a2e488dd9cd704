/*
 * Eases the health bar toward the last updateHealth value each frame; reset fills it without
 * changing that target.
 */
using UnityEngine;

public class Sliders : MonoBehaviour {

	public Slider healthBar;
	float health = 1.0f;

	public void updateHealth(float health){
		this.health = health;
	}

	public void reset(){
		healthBar.Value = 1.0f;	
	}

	void Update () {
		healthBar.Value = Mathf.Lerp (healthBar.Value, health, Time.deltaTime * 5.0f);
	}

	public void setVisible(bool isVisible){
		healthBar.setVisible (isVisible);
	}
}
