/*
 * Posts a named sound event from this object on request; Player exposes it as ImpactPlayer for
 * joint break sounds.
 */
using UnityEngine;

public class BreaksAudioPlayer : PeriodicBehavior
{
    public void Play(string eventName)
    {
        AkSoundEngine.PostEvent(eventName, gameObject);
    }
}
