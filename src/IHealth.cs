/// <summary>
/// Anything a rocket or the minigun can hit: the plane and the bots.
/// </summary>
public interface IHealth
{
	void Damage(int amount);
}
