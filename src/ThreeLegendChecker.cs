/*
 * Unlocks sword 25 once swords 20, 23 and 24 are all unlocked. It does nothing if sword 25 already
 * has a non-zero saved value.
 */
using UnityEngine;

public class ThreeLegendChecker : MonoBehaviour
{
	public void checkUnlock()
	{
		if(PrefManager.instance.getIntValue("sword"+ 25).Equals(0))
		{
			bool allSet = true;
			
			// Any saved value other than 1 turns allSet false for good.
			allSet &= (PrefManager.instance.getIntValue("sword"+ 20).Equals(1)) ? true : false;
			allSet &= (PrefManager.instance.getIntValue("sword"+ 23).Equals(1)) ? true : false;
			allSet &= (PrefManager.instance.getIntValue("sword"+ 24).Equals(1)) ? true : false;
			
			if (allSet)
			{
				PrefManager.instance.setIntValue("sword" + 25, 1);

				ToastMessenger.instance.toast("Velvovan is Unlocked..!", " ");
			}
		}
	}
}
