/*
 * Takes a label from textPool, sets its scale to one and sets its text. The first Texter to run
 * Awake becomes the static instance.
 */
using UnityEngine;
using EZObjectPools;

public class Texter : MonoBehaviour {

	public EZObjectPool textPool;
	public static Texter instance { get; set; }

	private void Awake()
	{
		if (instance == null)
		{
			instance = this.GetComponent<Texter>();
		}
	}

	public void gen(string label)
	{
		GameObject text;
		textPool.TryGetNextObject (Vector3.zero, Quaternion.identity, out text);
		text.transform.localScale = Vector3.one;
		text.GetComponent<UILabel>().text = label;
	}
}
