/// <summary>
/// A weapon that swings with BaseWeapon's thrust and, when not swinging, collects pickups it
/// touches.
/// </summary>
public class ThrustWeapon : BaseWeapon
{
}
