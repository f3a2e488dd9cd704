/// <summary>
/// Three values, in order: NONE, SQUASH and STRETCH.
/// </summary>
public enum AnimState {
	NONE,
	SQUASH,
	STRETCH
}
