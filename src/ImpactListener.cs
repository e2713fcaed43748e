/*
 * For collisions with a relative speed above 2 units per second, plays an impact sound through the
 * shared RealImpactsAudioPlayer, chosen by the physics material of collision.otherCollider.
 */
using UnityEngine;

public class ImpactListener : PeriodicBehavior
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!collision.otherCollider)
        {
            return;
        }

        if (collision.relativeVelocity.magnitude > 2)
        {
            PhysicsMaterial2D otherMat = collision.otherCollider.sharedMaterial;
            RealImpactsAudioPlayer.Instance.Play(otherMat);
        }
    }
}
