/*
 * Drives an enemy that never stands still. Reaching a point, ending a wait or finishing an attack
 * all pick a new random point. The target's distance band chooses between following, jumping
 * toward it and attacking. After each landing the brain replays the last band it saw, so it
 * decides again once back on the ground.
 */
using UnityEngine;

public class RestlessJumperBrain : CommonBrain
{
    private const float MAX_STAND_TIME = 10f;
    private IEnemyBehaviour mEnemy;
    private TargetState lastState;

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
        GoToNewPoint();
    }

    public override void OnTargetStateChange(TargetState state)
    {
        // Base is not called, so CommonBrain's oldState stays unset. This brain keeps its own
        // lastState for OnLand.
        switch (state)
        {
            case TargetState.Visible:
                GoToNewPoint();
                break;
            case TargetState.Inaccessable:
                GoToNewPoint();
                break;
            case TargetState.Accessable:
                Enemy.PlanFollowTarget();
                break;
            case TargetState.FirstRadius:
                Enemy.PlanFollowTarget();
                break;
            case TargetState.SecondRadius:
                JumpToTarget();
                break;
            case TargetState.Near:
                Enemy.Attack();
                break;
        }
        lastState = state;
    }

    public override void OnAttacked()
    {
        GoToNewPoint();
    }

    public override void OnPointReached()
    {
        GoToNewPoint();
    }

    public override void OnWaitingEnded()
    {
        GoToNewPoint();
    }

    public override void OnStuck()
    {
        GoToNewPoint(true);
    }

    public override void OnLand()
    {
        OnTargetStateChange(lastState);
    }

    private void JumpToTarget()
    {
        // A target at exactly the same X counts as left.
        if (Enemy.TargetPosition.x - Enemy.Position.x > 0f)
        {
            Enemy.PlanJumpRight();
        }
        else
        {
            Enemy.PlanJumpLeft();
        }
    }
}
