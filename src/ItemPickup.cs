/*
 * Item that the player collects by touching it, or by touching it with a thrust weapon that is not
 * mid-swing. A pickup is enabled, and so collectable, only while no chain of jointed pickups leads
 * to an unbroken WorldJoint2D. Registering or unregistering a joint re-runs that check across
 * every pickup reachable through joints. Both searches use static visited sets so they stop at
 * cycles.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemPickup : PeriodicBehavior
{
	private List<Joint2D> m_activeJoints = new List<Joint2D>();
	/// <summary>
	/// Shared by all pickups and cleared at the start of each anchor search.
	/// </summary>
	private static HashSet<ItemPickup> s_visitedAnchored = new HashSet<ItemPickup>();
	private static HashSet<ItemPickup> s_visitedUpdate = new HashSet<ItemPickup>();

	public PickupData PickupData;

    protected override void Start()
    {
        base.Start();

		UpdateEnabled();
	}

	public void RegisterJoint(Joint2D joint)
	{
		m_activeJoints.Add(joint);
		UpdateEnabledCascading();
	}

	public void UnregisterJoint(Joint2D joint)
	{
		m_activeJoints.Remove(joint);
		UpdateEnabledCascading();
	}

	public void UpdateEnabledCascading()
	{
		s_visitedUpdate.Clear();
		UpdateEnabledCascadeHelper();
	}

	private void UpdateEnabledCascadeHelper()
	{
		UpdateEnabled();
		s_visitedUpdate.Add(this);
		foreach (var joint in m_activeJoints)
		{
			// The neighbour is whichever end of the joint is not this object.
			var other = GetOther(joint, gameObject);
			var pickup = GameObjectUtility.GetComponent<ItemPickup>(other);
			if (pickup && !s_visitedUpdate.Contains(pickup))
			{
				pickup.UpdateEnabledCascadeHelper();
			}
		}

	}

	private void UpdateEnabled()
	{
		s_visitedAnchored.Clear();
		// Anchored pickups are disabled, and the collision handler checks this before collecting.
		enabled = !IsWorldAnchored();
	}

	private bool IsWorldAnchored()
	{
		if(IsAnchored(GetComponent<WorldJoint2D>()))
		{
			return true;
		}

		// Marked before recursing, so a loop of joints ends instead of revisiting this pickup.
		s_visitedAnchored.Add(this);
		foreach (var joint in m_activeJoints)
		{
			var other = GetOther(joint, gameObject);
			var pickup = GameObjectUtility.GetComponent<ItemPickup>(other);
			if (pickup && !s_visitedAnchored.Contains(pickup) && pickup.IsWorldAnchored())
			{
				return true;
			}

		}
		return false;
	}

	private Component GetOther(Joint2D joint, GameObject from)
	{
		if(joint.gameObject != from)
		{
			// When the joint sits on the other object, the joint itself is returned; otherwise its
			// connected body is.
			return joint;
		}
		else
		{
			return joint.connectedBody;
		}
	}

	private bool IsAnchored(WorldJoint2D joint)
	{
		return joint && !joint.IsBroken;
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
		// Unity still sends collision messages to disabled components, so this check is what keeps
		// anchored pickups from being taken.
		if(!enabled)
		{
			return;
		}

		if (TryPickup(collision.otherRigidbody))
		{
			return;
		}
		TryPickup(collision.rigidbody);
	}

	private bool TryPickup(Rigidbody2D collided)
	{
        if (collided == null)
        {
            return false;
        }

		var player = collided.GetComponent<Player>();
		if(player)
		{
			DoPickup(player);
			return true;
		}

		var thrustWeapon = collided.GetComponentInParent<ThrustWeapon>();
		// A thrust weapon that is mid-swing does not collect; otherwise the item goes to the
		// weapon's owner.
		if(thrustWeapon && thrustWeapon.CurrentMode != BaseWeapon.SwingMode.Swing)
		{
			DoPickup(thrustWeapon.Owner);
			return true;
		}

		return false;
	}

	private void DoPickup(Player player)
	{
		if (PickupData)
		{
            // The sound plays through the single Player instance, while the items go to the player
            // passed in. The object is destroyed even without PickupData.
            Player.Instance.PickupsPlayer.Play(PickupData.AkEventName);
            if (PickupData.Type != ItemType.None && PickupData.Quantity > 0)
            {
                player.Inventory.AddItem(PickupData.Type, PickupData.Quantity);
            }
		}

        Destroy(gameObject);
    }
}
