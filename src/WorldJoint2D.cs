using UnityEngine;

/// <summary>
/// Holds its body in place (kinematic) until an impulse stronger than BreakForce breaks it.
/// </summary>
public class WorldJoint2D : PeriodicBehavior
{
	public float BreakForce = Mathf.Infinity;
	public bool IsBroken { get; private set; }

	private Rigidbody2D m_rigidBody;

	protected override void Awake()
	{
		base.Awake();
		m_rigidBody = GetComponent<Rigidbody2D>();
		m_rigidBody.isKinematic = true;
	}

	public void NotifyImpulse(Vector2 impulse)
	{
		if (!IsBroken && impulse.magnitude > BreakForce)
		{
			BreakJoint();
		}
	}

	/// <summary>
	/// Frees the body, sends OnWorldJointBreak2D to this object and has a pickup here re-check
	/// the pickups joined to it.
	/// </summary>
	protected virtual void BreakJoint()
	{
		IsBroken = true;
		m_rigidBody.isKinematic = false;
		SendMessage("OnWorldJointBreak2D", this, SendMessageOptions.DontRequireReceiver);

		var pickup = GetComponent<ItemPickup>();
		if (pickup)
		{
			pickup.UpdateEnabledCascading();
		}
	}
}
