/// <summary>
/// Holds one shared, writable score increment that starts at 1.
/// </summary>
public static class LevelManager {
	public static long scoreIncreaseAmount = 1;
}
