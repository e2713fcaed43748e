/*
 * Plays the hinge sound once each time the door's angular velocity rises above 100 degrees per
 * second. It re-arms only after the speed drops back to 100 or below.
 */
using UnityEngine;

public class Door : PeriodicBehavior
{
	public string AkHingeEvent;

	private Rigidbody2D m_rigidbody;
	private bool m_hasPlayedAudio;

	protected override void Awake()
	{
		base.Awake();
		m_rigidbody = GetComponent<Rigidbody2D>();
	}

	protected override void Update()
	{
		base.Update();

		if(m_rigidbody.angularVelocity > 100)
		{
			if(!m_hasPlayedAudio)
			{
				AkSoundEngine.PostEvent(AkHingeEvent, gameObject);
				m_hasPlayedAudio = true;
			}
		}
		else
		{
			m_hasPlayedAudio = false;
		}
	}
}
