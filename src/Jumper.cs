using UnityEngine;

public class Jumper : BaseEntityBehaviour 
{
    public float multiplicator = 2;
    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        collider.gameObject.SendMessage("SetJumpMul", multiplicator);
    }

    public override void OnCollisionEnded(Collider collider)
    {
        base.OnCollisionEnded(collider);
        collider.gameObject.SendMessage("SetJumpMul", 1.0f);
    }
}
