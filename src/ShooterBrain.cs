/*
 * Drives a ranged enemy without CommonBrain. When the target is seen or reachable it turns, waits
 * up to 1 second, and then attacks when the wait ends. After each attack it waits up to 5 seconds
 * and attacks again if the target is still visible. With no visible target it patrols random
 * points and stands up to 10 seconds at each one.
 */
using System;
using UnityEngine;

public class ShooterBrain : IBrain
{
    private const float MAX_STAND_TIME = 10f;
    private const float MAX_PRESHOOT_TIME = 1f;
    private const float MAX_MIDSHOOT_TIME = 5f;
    private IEnemyBehaviour mEnemy;
    private bool targetVisible;
    private TargetState oldState;

    public void WaitForSomeTime(float maxTime)
    {
        float time = maxTime * UnityEngine.Random.value;
        Enemy.PlanWait(time);
    }

    private void GoToNewPoint()
    {
        // Picks a uniform X between the two limits, at the Y of RightBottomLimit.
        float x = Enemy.LeftUpLimit.x + (Enemy.RightBottomLimit.x - Enemy.LeftUpLimit.x) * UnityEngine.Random.value;
        Enemy.PlanMoveToPoint(new Vector2(x, Enemy.RightBottomLimit.y));
    }

    public IEnemyBehaviour Enemy
    {
        get
        {
            return mEnemy;
        }
        set
        {
            mEnemy = value;
        }
    }

    public void OnEnemyInit()
    {
        WaitForSomeTime(MAX_STAND_TIME);
    }

    public void OnTargetStateChange(TargetState state)
    {
        oldState = state;
        // States not listed, such as Near, leave targetVisible and the current plan unchanged.
        switch (state)
        {
            case TargetState.Inaccessable:
                targetVisible = false;
                GoToNewPoint();
                break;
            case TargetState.Visible:
                targetVisible = true;
                Enemy.TurnToTarget();
                WaitForSomeTime(MAX_PRESHOOT_TIME);
                break;
            case TargetState.Accessable:
                targetVisible = true;
                Enemy.TurnToTarget();
                WaitForSomeTime(MAX_PRESHOOT_TIME);
                break;
        }
    }

    public void OnPointReached()
    {
        WaitForSomeTime(MAX_STAND_TIME);
    }

    public void OnWaitingEnded()
    {
        // targetVisible holds the last reported visibility, so the decision does not check the
        // target again here.
        if (targetVisible)
        {
            Enemy.TurnToTarget();
            Enemy.Attack();
        }
        else
        {
            GoToNewPoint();
        }
    }

    public void OnAttacked()
    {
        WaitForSomeTime(MAX_MIDSHOOT_TIME);
    }

    public void OnStuck()
    {
        GoToNewPoint();
    }

    public void OnLand()
    {
    }
}
