/*
 * Sends Kill with its deathType, spikes by default, to anything touching it; objects without a
 * receiver ignore it.
 */
using UnityEngine;

public class Trap : BaseEntityBehaviour 
{
    public DeathType deathType = DeathType.Spikes;
    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        collider.gameObject.SendMessage("Kill", deathType, SendMessageOptions.DontRequireReceiver);
    }
}
