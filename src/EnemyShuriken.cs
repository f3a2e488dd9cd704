/*
 * Declares a Monster subtype with no members of its own, so it behaves exactly as Monster.
 */
using UnityEngine;

public class EnemyShuriken : Monster {
}
