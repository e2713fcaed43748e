using UnityEngine;

/// <summary>
/// Sets the player's footstep surface to Type while the player is inside this trigger.
/// </summary>
public class SurfaceTypeTrigger : PeriodicBehavior
{
	public SurfaceType Type;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		var player = collision.GetComponentInParent<Player>();
		if (player)
		{
			player.SetSurfaceType(this);
		}
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		var player = collision.GetComponentInParent<Player>();
		if (player)
		{
			player.UnsetSurfaceType(this);
		}
	}
}
