/*
 * Plays impact sounds from this object. The material overload posts the event of the first mapping
 * whose material matches and does nothing when none does. The string overload posts any event name
 * directly.
 */
using UnityEngine;

public class RealImpactsAudioPlayer : SingletonBehavior<RealImpactsAudioPlayer>
{
    public PhysicsAudioData Data;

    public void Play(PhysicsMaterial2D mat)
    {
        foreach(var map in Data.Mappings)
        {
            if(map.Material == mat)
            {
                Play(map.AkImpactEvent);
                return;
            }
        }
    }

    public void Play(string eventName)
    {
        AkSoundEngine.PostEvent(eventName, gameObject);
    }
}
