/*
 * World joint that keeps each live instance in a static list, added on Awake and removed on
 * destroy. When one is destroyed or its joint breaks, it asks the smog controller to check whether
 * the smog should stop.
 */
using System.Collections.Generic;
using UnityEngine;

public class CriticalWorldJoint : WorldJoint2D
{
    public static List<CriticalWorldJoint> Instances = new List<CriticalWorldJoint>();

    protected override void Awake()
    {
        base.Awake();
        Instances.Add(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Instances.Remove(this);
        if(SmogController.Instance)
        {
            SmogController.Instance.CheckStop();
        }
    }

    protected override void BreakJoint()
    {
        base.BreakJoint();
        SmogController.Instance.CheckStop();
    }
}
