/*
 * Base brain that remembers the last target state and supplies two shared plans. One is a random
 * wait of up to a given time. The other is a random patrol point on the enemy's X range, which can
 * be restricted to the side opposite the previous pick.
 */
using System;
using UnityEngine;

public abstract class CommonBrain : IBrain
{
    private float lastTarX;
    protected TargetState oldState;

    public abstract IEnemyBehaviour Enemy { get; set; }
    public abstract void OnEnemyInit();
    public abstract void OnPointReached();
    public abstract void OnWaitingEnded();
    public abstract void OnStuck();
    public abstract void OnAttacked();

    public virtual void OnTargetStateChange(TargetState state)
    {
        oldState = state;
    }

    public void WaitForSomeTime(float maxWaitTime)
    {
        // Random.value lies in [0, 1], so the wait is uniform between 0 and maxWaitTime.
        float time = maxWaitTime * UnityEngine.Random.value;
        Enemy.PlanWait(time);
    }

    protected void GoToNewPoint()
    {
        GoToNewPoint(false);
    }

    protected void GoToNewPoint(bool oppositeCurrent)
    {
        float targetX = 0f;
        // Restricts the pick to the side away from the previous target. Example: with limits
        // 0..10, the enemy at 4 and lastTarX at 8, the new X lies in 0..4. lastTarX starts at 0.
        if (oppositeCurrent)
        {
            if (lastTarX > Enemy.Position.x)
            {
                targetX = Enemy.LeftUpLimit.x + (Enemy.Position.x - Enemy.LeftUpLimit.x) * UnityEngine.Random.value;
            }
            else
            {
                targetX = Enemy.Position.x + (Enemy.RightBottomLimit.x - Enemy.Position.x) * UnityEngine.Random.value;
            }
        }
        else
        {
            targetX = Enemy.LeftUpLimit.x + (Enemy.RightBottomLimit.x - Enemy.LeftUpLimit.x) * UnityEngine.Random.value;
        }
        // Only X is random. Y comes from RightBottomLimit.
        Enemy.PlanMoveToPoint(new Vector2(targetX, Enemy.RightBottomLimit.y));
        lastTarX = targetX;
    }

    public virtual void OnLand()
    {
    }
}
