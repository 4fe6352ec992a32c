/*
 * While a collider touches this pad its jump multiplier is set to multiplicator; when contact ends
 * it is reset to the normal multiplier.
 */
using UnityEngine;

public class Jumper : BaseEntityBehaviour 
{
    public float multiplicator = GameConstants.ACTOR_JUMP_MUL_JUMPER;
    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        collider.gameObject.SendMessage("SetJumpMul", multiplicator);
    }

    public override void OnCollisionEnded(Collider collider)
    {
        base.OnCollisionEnded(collider);
        collider.gameObject.SendMessage("SetJumpMul", GameConstants.ACTOR_JUMP_MUL_NORMAL);
    }
}
