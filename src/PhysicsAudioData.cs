/*
 * Asset that maps physics materials to impact sound events, read by RealImpactsAudioPlayer.
 */
using System;
using UnityEngine;

[Serializable]
public class PhysicsAudioMapping
{
    public PhysicsMaterial2D Material;
    public string AkImpactEvent;
}

public class PhysicsAudioData : ScriptableObject
{
    public PhysicsAudioMapping[] Mappings;
}
