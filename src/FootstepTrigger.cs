/*
 * Plays footstep sounds at a rate tied to the parent rigidbody's speed, choosing the sound from
 * the surface underfoot. Surface triggers push entries onto a stack of SurfaceTypeChanger values,
 * and the newest entry decides the surface; the default surface applies when the stack is empty.
 * UpdateType recomputes the current event whenever the stack changes.
 */
using System.Collections.Generic;
using UnityEngine;

public struct SurfaceTypeChanger
{
	public SurfaceTypeTrigger Collider;
	public SurfaceType Type;

	/// <summary>
	/// Copies the trigger's type at entry time, so a later change on the trigger is not seen until
	/// it is set again.
	/// </summary>
	public SurfaceTypeChanger(SurfaceTypeTrigger collider)
	{
		Collider = collider;
		Type = collider.Type;
	}
}

public class FootstepTrigger : MonoBehaviour
{
    [Tooltip("Number of footsteps per unit of distance moved.")]
    public float Frequency = 2.0f;
	private float m_footstepTimer = 1.0f;

	public SurfaceType DefaultSurface = SurfaceType.Grass;

	public string AkGrassEvent = "Grass_Footsteps";
	public string AkDirtEvent = "";
	public string AkWoodEvent = "";
	public string AkConcreteEvent = "";

	private List<SurfaceTypeChanger> m_changers = new List<SurfaceTypeChanger>();

	private string m_currentEvent = "";
	private SurfaceType m_currentSurface;

    void Start()
    {
		UpdateType();
    }

    void Update()
    {
		var speed = GetComponentInParent<Rigidbody2D>().velocity.magnitude;
        // The timer drops by distance moved times Frequency. At speed 3 and Frequency 2 it falls 6
        // per second, giving about six steps per second.
        m_footstepTimer -= speed * Frequency * Time.deltaTime;

		if(m_footstepTimer <= 0.0f)
		{
			AkSoundEngine.PostEvent(m_currentEvent, gameObject);
			// Adding 1 rather than resetting keeps the overshoot, so the step rhythm does not
			// drift with frame rate.
			++m_footstepTimer;
        }
    }

	public void SetSurfaceType(SurfaceTypeTrigger collider)
	{
		for(int i = m_changers.Count - 1; i >= 0; --i)
		{
			// Removing any earlier entry first means re-entering a trigger moves it to the top of
			// the stack instead of duplicating it.
			if(m_changers[i].Collider == collider)
			{
				m_changers.RemoveAt(i);
			}
		}

		m_changers.Add(new SurfaceTypeChanger(collider));

		UpdateType();
	}

	public void UnsetSurfaceType(SurfaceTypeTrigger collider)
	{
		for(int i = m_changers.Count - 1; i >= 0; --i)
		{
			if(m_changers[i].Collider == collider)
			{
				m_changers.RemoveAt(i);
			}
		}

		UpdateType();
	}

	void UpdateType()
	{
		m_currentSurface = m_changers.Count > 0 ? m_changers[m_changers.Count - 1].Type : DefaultSurface;
		m_currentEvent = GetEventForType(m_currentSurface);
	}

	string GetEventForType(SurfaceType type)
	{
		switch (type)
		{
			case SurfaceType.Grass:
				return AkGrassEvent;
			case SurfaceType.Dirt:
				return AkDirtEvent;
			case SurfaceType.Wood:
				return AkWoodEvent;
			case SurfaceType.Concrete:
				return AkConcreteEvent;
			default:
				return AkDirtEvent;
		}
	}
}
