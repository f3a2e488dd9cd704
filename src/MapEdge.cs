using UnityEngine;

/// <summary>
/// One side of the region outside the 26 x 36 map. Whatever crosses into it is told that it left.
/// </summary>
public class MapEdge : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		IBoundaryTouchable touchable = other.GetComponent<IBoundaryTouchable> ();
		if (touchable != null) {
			touchable.onTouchBoundary ();
		}
	}
}
