/*
 * Declares a Monster subtype with no members of its own; GroupFastMonster builds on it.
 */
using UnityEngine;

public class FastMonster : Monster {
}
