/*
 * Drives a slime that ignores its target. Every callback picks one of four actions with equal
 * chance: jump left, jump right, walk to a random point, or wait up to 1 second.
 */
using System;
using UnityEngine;

public class SlimerBrain : CommonBrain
{
    private const float MAX_STAND_TIME = 1f;
    private IEnemyBehaviour mEnemy;

    private void DoSomething()
    {
        // Random.Range with integer bounds excludes the upper one, so the result is 0 to 3.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                mEnemy.PlanJumpLeft();
                break;
            case 1:
                mEnemy.PlanJumpRight();
                break;
            case 2:
                GoToNewPoint();
                break;
            case 3:
                WaitForSomeTime(MAX_STAND_TIME);
                break;
        }
    }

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
    }

    public override void OnAttacked()
    {
        DoSomething();
    }

    public override void OnPointReached()
    {
        DoSomething();
    }

    public override void OnWaitingEnded()
    {
        DoSomething();
    }

    public override void OnStuck()
    {
        DoSomething();
    }
}
