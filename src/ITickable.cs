/// <summary>
/// Declares a single parameterless onTick callback for its implementers.
/// </summary>
public interface ITickable {
	void onTick();
}
