/*
 * Counts timeToDisappear down by frame time and, once it reaches zero, plays a brick-crash effect
 * and destroys the floor.
 */
using UnityEngine;

public class DisappearingFloor : BaseEntityBehaviour 
{

    public float timeToDisappear = 10;

    public override void Progress()
    {
        base.Progress();
        timeToDisappear -= Time.deltaTime;
        if (timeToDisappear <= 0)
        {
            EffectDispatcher.PlayBricksCrash(gameObject.transform);
            Destroy(gameObject);
        }
    }
}
