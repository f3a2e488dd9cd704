/*
 * A singleton that lasts across scene loads and shows messages on labels from messagePool, with an
 * optional sound effect. toastOnce uses an int pref keyed by the message text so that message
 * shows only once.
 */
using UnityEngine;
using EZObjectPools;

public class ToastMessenger : MonoBehaviour {

	public EZObjectPool messagePool;

	public static ToastMessenger instance { get; set; }

	private void Awake()
	{
		if (instance == null)
		{
			// The first instance survives scene loads; any later copy destroys its own GameObject
			// and returns before claiming instance.
			DontDestroyOnLoad (this.gameObject);
		}
		else
		{
			Destroy (this.gameObject);
			return;
		}

		instance = this.GetComponent<ToastMessenger>(); 
	}

	public void toast()
	{
		GameObject text;
		messagePool.TryGetNextObject (Vector3.zero, Quaternion.identity, out text);
	}

	public void toast(string message, string soundEffectName = " ")  
	{
		GameObject text;
		// Returns quietly when the pool gives no object.
		if (!messagePool.TryGetNextObject (Vector3.zero, Quaternion.identity, out text))
			return;
		text.transform.localScale = Vector3.one;
		text.GetComponent<UILabel>().text = message;

		// A single space is the default and means no sound.
		if (!soundEffectName.Equals(" "))
		{
			SoundManager.instance.playEffect(soundEffectName, false, false);
		}
	}

	public void toastOnce(string message, string soundEffectName = " ")
	{	
		int value = PrefManager.instance.getIntValue (message);
		// A pref value of -1 or 0 means the message has not been shown; after showing it, the pref
		// is set to 1.
		bool isEmpty = (value.Equals (-1) || value.Equals (0)? true : false);

		if (isEmpty)
		{
			toast (message, soundEffectName);
			PrefManager.instance.setIntValue (message, 1);
		}
	}
}
