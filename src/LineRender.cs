using UnityEngine;

/// <summary>
/// A straight line between two points, drawn by stretching its sprite.
/// </summary>
public class LineRender : MonoBehaviour {

	public SpriteRenderer line;

	public void draw(Vector3 from, Vector3 to){
		line.enabled = true;
		transform.position = (from + to) / 2;
		transform.up = to - from;
		transform.localScale = new Vector3 (1, Vector3.Distance (from, to), 1);
	}

	public void endDraw(){
		line.enabled = false;
	}
}
