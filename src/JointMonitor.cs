/*
 * Links this object's 2D joints to the ItemPickup components at both ends, so pickups know what
 * they are joined to. In Start it applies break forces from the JointData assets, and it plays
 * break sounds when a joint or world joint breaks. Joints are registered on Awake and unregistered
 * on destroy or when they break.
 */
using UnityEngine;

public class JointMonitor : MonoBehaviour
{
    public JointData Data;
    public JointData GroundData;

    private void Awake()
    {
        var joints = GetComponents<Joint2D>();
        foreach(var joint in joints)
        {
            RegisterJoint(joint);
        }
    }

    private void Start()
    {
        UpdateBreakFromData();
    }

    private void OnDestroy()
    {
        var joints = GetComponents<Joint2D>();
        foreach (var joint in joints)
        {
            UnregisterJoint(joint);
        }
    }

    private void RegisterJoint(Joint2D joint)
    {
        var itemPickup = joint.GetComponent<ItemPickup>();
        if(itemPickup)
        {
            itemPickup.RegisterJoint(joint);
        }
        
        // With no connected body the joint holds to a fixed point, so only this end is registered.
        if(joint.connectedBody)
        {
            var otherPickup = joint.connectedBody.GetComponent<ItemPickup>();
            if(otherPickup)
            {
                otherPickup.RegisterJoint(joint);
            }
        }
    }

    private void UnregisterJoint(Joint2D joint)
    {
        var itemPickup = joint.GetComponent<ItemPickup>();
        if (itemPickup)
        {
            itemPickup.UnregisterJoint(joint);
        }

        var otherPickup = joint.connectedBody ? joint.connectedBody.GetComponent<ItemPickup>() : null;
        if (otherPickup)
        {
            otherPickup.UnregisterJoint(joint);
        }
    }

    private void OnJointBreak2D(Joint2D joint)
    {
        PlayBreak(Data);
        // Unregistering lets the pickups at both ends re-check whether they are still anchored.
        UnregisterJoint(joint);
    }

    private void OnWorldJointBreak2D(WorldJoint2D joint)
    {
        // A world joint break only plays the ground sound; no pickup is unregistered here.
        PlayBreak(GroundData);
    }

    private void PlayBreak(JointData data)
    {
        if (data && !string.IsNullOrEmpty(data.BreakEventName))
        {
            Player.Instance.ImpactPlayer.Play(data.BreakEventName);
        }
    }

    private void UpdateBreakFromData()
    {
        if(Data)
        {
            var joints = GetComponents<Joint2D>();
            foreach (var joint in joints)
            {
                joint.breakForce = Data.BreakForce;
            }
        }

        if (GroundData)
        {
            // GroundData's force goes to WorldJoint2D components through their BreakForce
            // property, separately from the Joint2D breakForce set above.
            var joints = GetComponents<WorldJoint2D>();
            foreach (var joint in joints)
            {
                joint.BreakForce = GroundData.BreakForce;
            }
        }
    }
}
