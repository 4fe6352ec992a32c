/*
 * Moves by moveVector units per second in world space and sends Kill with its deathType to
 * anything it touches; objects without a Kill receiver are ignored.
 */
using UnityEngine;

public class MovingTrap : BaseEntityBehaviour 
{
    public Vector3 moveVector;
    public DeathType deathType = DeathType.Lava;

    public override void Progress()
    {
        base.Progress();
        transform.Translate(moveVector * Time.deltaTime, Space.World);
    }
    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        collider.gameObject.SendMessage("Kill", deathType, SendMessageOptions.DontRequireReceiver);
    }
}
