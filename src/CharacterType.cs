/// <summary>
/// Character rank. In Scenes, only the fifth character is LEGEND.
/// </summary>
public enum CharacterType {
	NORMAL,
	UNIQUE,
	LEGEND
}
