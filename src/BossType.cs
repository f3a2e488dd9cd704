/// <summary>
/// Four boss kinds, numbered 0 to 3 in declaration order.
/// </summary>
public enum BossType {
	PATTERN,
	SUMMON,
	SWORD_AURA,
	TELEPORT
}
