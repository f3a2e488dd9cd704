using UnityEngine;

/**
 * UIEventReceiver is an abstract class. When class           
 * inherit UIEventReceiver, Add their EventSender in this
 * to the "Subscirbed list". If at any time object of that class 
 * receive an event, onUpdate() is called.
 */
public abstract class UIEventReceiver : MonoBehaviour {

	public EventSender uiEventSender;

	protected virtual void Awake () 
	{
		uiEventSender.addReceiver (onUpdate);
	}

	public abstract void onUpdate();
}
