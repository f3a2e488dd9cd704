/// <summary>
/// Values kept for the whole run.
/// </summary>
public static class StaticData {
	public static int playTime = 0;
}
