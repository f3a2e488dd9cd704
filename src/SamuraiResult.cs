using UnityEngine;

/// <summary>
/// The stage's result. The coins it earned reach the "coin" save once, however often it is saved.
/// </summary>
public class SamuraiResult : ResultCollector {

	private bool isSaved;

	public override void save(){
		if (isSaved) {
			return;
		}
		isSaved = true;
		PrefManager.instance.setLongValue ("coin", PrefManager.instance.getLongValue ("coin") + getScore ("coin"));
	}
}
