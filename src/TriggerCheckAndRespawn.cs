/*
 * When a collider with comparisonTag enters the trigger, moves that collider's parent to local x
 * respawnPosX and keeps its y.
 */
using UnityEngine;

public class TriggerCheckAndRespawn : MonoBehaviour {

	public string comparisonTag;
	public float respawnPosX;

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.CompareTag(comparisonTag))
		{
			other.transform.parent.localPosition = new Vector2(respawnPosX, other.transform.parent.localPosition.y);
		}
	}
}
