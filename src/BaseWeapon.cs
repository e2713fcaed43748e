/*
 * Base for player weapons that swing under physics. Pressing Fire1 starts a timed swing, during
 * which a force drives the weapon's body around its joint to the owner, and contacts made while
 * swinging get an extra impulse. Each Update ticks the cooldown, runs the swing or idle step for
 * the current mode, and then checks input. Fire can hand the enabled flag to Next, so repeated
 * presses walk along a chain of weapons. Subclasses override the virtual steps and call StopSwing
 * to end a swing.
 */
using UnityEngine;

public abstract class BaseWeapon : MonoBehaviour
{
	public enum SwingMode
	{
		None,
		Swing
	}
    
	public bool Enabled = true;
	public float ImpulseMultiplier = 2.0f;
	public float CheaterForceMultiplier = 4.0f;
	public float ChargeSpeed = 100;
	public float SwingTime = 0.5f;
	public float SwingForce = 10000;
	public float Cooldown = 0.2f;
	public SwingMode CurrentMode { get; private set; }
	public Player Owner { get; private set; }
	
	public BaseWeapon Next;
	public string AkSwingEvent;

	/// <summary>
	/// Enabled as of the end of the previous frame. The input check reads this, so a weapon
	/// switched on by another weapon's Fire this frame cannot fire on the same press.
	/// </summary>
	private bool m_wasEnabled;
	protected float m_swingTimer;
	private float m_cooldownTimer;
	
	public Transform SwingForceHelper;
	protected float m_swingDir = 1;

	protected Joint2D m_swingJoint;
    protected Rigidbody2D m_rigidBody;
    protected Collider2D[] m_colliders;
	
    protected virtual void Awake()
    {
		m_swingJoint = GetComponent<Joint2D>();
		m_rigidBody = GetComponent<Rigidbody2D>();
		m_colliders = GetComponentsInChildren<Collider2D>();
    }

	private void Start()
	{
		Owner = GetComponentInParent<Player>();
        // Start runs after every Awake, so the owner's RigidBody property is already set when the
        // joint is tied to it.
        m_swingJoint.connectedBody = Owner.RigidBody;
		m_wasEnabled = Enabled;
	}

	protected virtual void Update()
    {
		m_cooldownTimer -= Time.deltaTime;

		switch (CurrentMode)
		{
			case SwingMode.Swing:
				UpdateSwing();
				break;
			default:
				UpdateIdle();
				break;
		}

		if (m_wasEnabled && Owner.AllowAction && m_cooldownTimer <= 0.0f && Input.GetButtonDown("Fire1"))
		{
			Fire();
		}
	}

	private void LateUpdate()
	{
		m_wasEnabled = Enabled;
	}

	protected virtual void UpdateSwing()
    {
		// The force scales with frame time, and the sign of m_swingDir sets its direction. With
		// SwingForce 10000 at 60 fps, about 167 units are applied per frame at the helper's
		// position, which also turns the body.
		var dir = SwingForceHelper.forward * SwingForce * Time.deltaTime * m_swingDir;
		m_rigidBody.AddForceAtPosition(dir, SwingForceHelper.position, ForceMode2D.Force);

		m_swingTimer -= Time.deltaTime;
		if(m_swingTimer <= 0.0f)
		{
			StopSwing();
		}
	}

    protected virtual void UpdateIdle()
    {
    }

    protected virtual void Fire()
    {
		CurrentMode = SwingMode.Swing;
		m_swingTimer = SwingTime;
		m_cooldownTimer = Cooldown;
		
		if (!string.IsNullOrEmpty(AkSwingEvent))
        {
			AkSoundEngine.PostEvent(AkSwingEvent, gameObject);
        }

		if(Next)
		{
			Enabled = false;
			Next.Enabled = true;
		}
	}

    void OnCollisionEnter2D(Collision2D collision)
	{
		if(CurrentMode != SwingMode.Swing)
		{
			return;
		}

		// Limited number of contacts for forgiveness for physics system being inaccurate
		var count = 1;
        for (int i = 0; i < count; i++)
        {
            var c = collision.contacts[i];

			Rigidbody2D otherBody;
			Vector2 otherNormal;
			// When the collision's rigidbody is missing or belongs to the owner, the struck body
			// is taken from otherRigidbody and the contact normal is negated.
			if (!collision.rigidbody || collision.rigidbody.gameObject == Owner.gameObject)
			{
				otherBody = collision.otherRigidbody;
				otherNormal = -c.normal;
			}
			else
			{
				otherBody = collision.rigidbody;
				otherNormal = c.normal;
			}

			var normalForce = otherNormal * c.normalImpulse;
            // Adds the part of the contact impulse above 1x. With ImpulseMultiplier 2 the factor
            // is 1, so the body gets its normal impulse again, scaled by frame time.
            var force = normalForce * (ImpulseMultiplier - 1.0f) * Time.deltaTime;
            otherBody.AddForceAtPosition(force, c.point, ForceMode2D.Impulse);

			var worldJoint = otherBody.GetComponent<WorldJoint2D>();
			if(worldJoint)
			{
				// A struck WorldJoint2D is told of the normal impulse times CheaterForceMultiplier
				// (4 by default), separately from the force applied above.
				worldJoint.NotifyImpulse(normalForce * CheaterForceMultiplier);
			}
        }
	}

	private void SetCollidersEnabled(bool state)
    {
        foreach (var coll in m_colliders)
        {
			coll.enabled = state;
		}
	}

	protected void StopSwing()
	{
		CurrentMode = SwingMode.None;
	}
}
