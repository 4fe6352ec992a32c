/*
 * Keyboard test driver for a slimer. The raw horizontal axis walks it, or on the frame Left
 * Control goes down it jumps in that direction instead.
 */
using UnityEngine;

public class PlayerSlimerTestBehaviour : SlimerBehaviour 
{
	protected override void MakeActions () 
    {
        base.MakeActions();

        float horAxis = Input.GetAxisRaw("Horizontal");
        // GetKeyDown is true only on the frame the key is pressed, so holding Control gives a
        // single jump.
        if (!Input.GetKeyDown(KeyCode.LeftControl))
        {
            if (horAxis > 0)
            {
                MoveRight();
            }
            else if (horAxis < 0)
            {
                MoveLeft();
            }
        }
        else
        {
            if (horAxis > 0)
            {
                JumpRight();
            }
            else if (horAxis < 0)
            {
                JumpLeft();
            }
        }
    }
}
