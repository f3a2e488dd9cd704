/// <summary>
/// Declares a single parameterless onReset callback for its implementers.
/// </summary>
public interface IResetable {
	void onReset();
}
