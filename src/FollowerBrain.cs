/*
 * Makes an enemy chase a reachable target, attack it when near, and wander to random points
 * otherwise, standing up to 6 seconds at each point. After a wait or an attack it replays the last
 * state it recorded, which repeats the same decision. Getting stuck sends it toward the opposite
 * side.
 */
using UnityEngine;

public class FollowerBrain : CommonBrain
{
    private const float MAX_STAND_TIME = 6f;
    private IEnemyBehaviour mEnemy;

    public override IEnemyBehaviour Enemy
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

    public override void OnEnemyInit()
    {
        WaitForSomeTime(MAX_STAND_TIME);
    }

    public override void OnTargetStateChange(TargetState state)
    {
        // Recording the state first lets OnAttacked and OnWaitingEnded replay it later.
        base.OnTargetStateChange(state);
        switch (state)
        {
            case TargetState.Accessable:
                Enemy.PlanFollowTarget();
                break;
            case TargetState.Visible:
                GoToNewPoint();
                break;
            case TargetState.Inaccessable:
                GoToNewPoint();
                break;
            case TargetState.Near:
                Enemy.Attack();
                break;
        }
    }

    public override void OnAttacked()
    {
        OnTargetStateChange(oldState);
    }

    public override void OnPointReached()
    {
        WaitForSomeTime(MAX_STAND_TIME);
    }

    public override void OnWaitingEnded()
    {
        OnTargetStateChange(oldState);
    }

    public override void OnStuck()
    {
        GoToNewPoint(true);
    }
}
