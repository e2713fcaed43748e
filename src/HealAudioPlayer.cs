/*
 * Posts heal sound events from this object for healing self, healing the town, and a failed town
 * heal. Player reaches it as HealPlayer and calls PlayHealSelf after a self heal.
 */
using UnityEngine;

public class HealAudioPlayer : PeriodicBehavior
{
    public string AkHealSelfEvent;
    public string AkHealTownEvent;
    public string AkHealTownFailedEvent;

    public void PlayHealSelf()
    {
        AkSoundEngine.PostEvent(AkHealSelfEvent, gameObject);
    }

    public void PlayHealTown()
    {
        AkSoundEngine.PostEvent(AkHealTownEvent, gameObject);
    }

    public void PlayHealTownFailed()
    {
        AkSoundEngine.PostEvent(AkHealTownFailedEvent, gameObject);
    }
}
