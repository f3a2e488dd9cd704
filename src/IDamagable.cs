/// <summary>
/// Whatever can be hit takes the damage as a long.
/// </summary>
public interface IDamagable {
	void onHitted(long damage);
}
