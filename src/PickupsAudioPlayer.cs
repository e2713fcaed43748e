/*
 * Posts a named pickup sound from this object, skipping null or empty names.
 */
using UnityEngine;

public class PickupsAudioPlayer : PeriodicBehavior
{
    public void Play(string eventName)
    {
        if (!string.IsNullOrEmpty(eventName))
        {
            AkSoundEngine.PostEvent(eventName, gameObject);
        }
    }
}
