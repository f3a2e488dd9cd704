using UnityEngine;

/// <summary>
/// One sword of the inventory. Selecting an owned one makes it the current sword and every
/// selector shows the change; a locked one is refused.
/// </summary>
public abstract class CharacterSelector : UIEventReceiver {

	public int index;

	void Start(){
		update ();
	}

	public override void onUpdate(){
		update ();
	}

	public void select(){
		if (!isHave ()) {
			onSelectFail ();
			return;
		}
		PrefManager.instance.setIntValue ("currentSword", index);
		uiEventSender.sendEvent ();
		onSelectSuccess ();
	}

	protected bool isHave(){
		return PrefManager.instance.getIntValue (ItemInfo.getPrefName (index)).Equals (1);
	}

	protected bool isThisCurrentCharacter(){
		return PrefManager.instance.getIntValue ("currentSword").Equals (index);
	}

	public abstract void update();

	protected abstract void onSelectSuccess();

	protected abstract void onSelectFail();
}
