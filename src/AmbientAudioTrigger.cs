/*
 * Posts the AkEvent sound event once from this object when it starts.
 */
using UnityEngine;

public class AmbientAudioTrigger : PeriodicBehavior
{
    public string AkEvent;

    protected override void Start()
    {
        base.Start();
        AkSoundEngine.PostEvent(AkEvent, gameObject);
    }
}
