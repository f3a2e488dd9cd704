/*
 * Declares a MonoBehaviour component that defines no members.
 */
using UnityEngine;

public class HiddenItemDialogEventHandler : MonoBehaviour {

}
