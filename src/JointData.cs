/*
 * Asset holding a joint's break sound event name and break force. The force defaults to infinity,
 * so joints do not break unless it is set.
 */
using UnityEngine;

[CreateAssetMenu]
public class JointData : ScriptableObject
{
    public string BreakEventName;
    public float BreakForce = Mathf.Infinity;
}
