using UnityEngine;

/// <summary>
/// Checks saved values against the minimums the scene lists.
/// </summary>
public class PrefsChecker : MonoBehaviour {

	[System.Serializable]
	public struct Check {
		public string prefName;
		public int minValue;
	}

	public Check[] checks;

	public bool isAllPass(){
		for (int i = 0; i < checks.Length; i++) {
			if (PrefManager.instance.getIntValue (checks [i].prefName) < checks [i].minValue) {
				return false;
			}
		}
		return true;
	}
}
