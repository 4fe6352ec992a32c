/*
 * Pauses the game as a win when a collider tagged Player touches it.
 */
using UnityEngine;

public class NextLevelArea : BaseEntityBehaviour{
    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        if (collider.tag == "Player")
        {
            GameController.getInstance().PauseOnWin();
        }
    }
}
