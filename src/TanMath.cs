/// <summary>
/// Absolute value of a float: negatives flip sign, while zero and positives pass through.
/// </summary>
public static class TanMath {

	public static float Abs(float value){
		return value < 0 ? -value : value;
	}
}
