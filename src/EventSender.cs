using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tells every receiver when something they show has changed.
/// </summary>
public class EventSender : MonoBehaviour {

	public delegate void Receiver();

	private List<Receiver> receivers = new List<Receiver> ();

	public void addReceiver(Receiver receiver){
		receivers.Add (receiver);
	}

	public void sendEvent(){
		foreach (Receiver receiver in receivers.ToArray ()) {
			receiver ();
		}
	}
}
