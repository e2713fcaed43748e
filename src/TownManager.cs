/// <summary>
/// The town's health; a town at 0 freezes the player.
/// </summary>
public class TownManager : SingletonBehavior<TownManager>
{
	public float CurrentHealth = 100;
	public float PlayerDeathHealthPenalty = 10;
}
