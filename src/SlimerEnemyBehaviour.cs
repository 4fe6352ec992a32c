/*
 * Adapts SlimerBehaviour movement to IEnemyBehaviour so a brain can steer it, using a small Stand,
 * Fly and MoveToPoint state machine run from MakeActions. It harms whatever it collides with, and
 * it harms the player every frame while close. Wait expiry, reaching a point, landing and getting
 * stuck are passed to the brain, which answers by calling back into the Plan methods.
 */
using System;
using UnityEngine;

public class SlimerEnemyBehaviour : SlimerBehaviour, IEnemyBehaviour, IPhysObject
{
    private const float ATTACK_DISTANCE_Y = 1.5f;
    private const float ATTACK_DISTANCE_X = 1f;
    private float oldX;
    protected GameObject target;
    protected SlimerEnemyState state;
    private float standTime;
    private IBrain brain;
    private float movePlan;

    public SlimerEnemyBehaviour()
    {
        Brain = new SlimerBrain();
    }

    public override void Init()
    {
        base.Init();
        // FindGameObjectWithTag returns null if no object has the tag, and MakeActions reads
        // target every frame.
        target = GameObject.FindGameObjectWithTag("Player");
    }

    public override void OnCollision(Collider collider)
    {
        base.OnCollision(collider);
        // DontRequireReceiver lets colliders without a DoHarm method ignore the message.
        collider.gameObject.SendMessage("DoHarm", new HarmDTO(GameConstants.SLIMER_HARM, DeathType.Slimer), SendMessageOptions.DontRequireReceiver);
    }

    protected override void MakeActions()
    {
        base.MakeActions();
        // Inside a 1 by 1.5 box around the slime, harm is sent again on every frame, not once per
        // contact.
        if (Math.Abs(target.transform.position.y - base.gameObject.transform.position.y) <= ATTACK_DISTANCE_Y)
        {
            if (Math.Abs(target.transform.position.x - base.gameObject.transform.position.x) <= ATTACK_DISTANCE_X)
            {
                target.SendMessage("DoHarm", new HarmDTO(GameConstants.SLIMER_HARM, DeathType.Slimer));
            }
        }
        switch (state)
        {
            case SlimerEnemyState.MoveToPoint:
                MoveFree();
                break;
            case SlimerEnemyState.Stand:
                standTime -= Time.deltaTime;
                if (standTime <= 0f)
                {
                    // Clamping to 0 means a wait that ends without replanning reports expiry again
                    // on the next frame.
                    standTime = 0f;
                    Brain.OnWaitingEnded();
                }
                break;
        }
    }

    private void MoveFree()
    {
        // movePlan is the signed distance still to travel. A plan of exactly 0 neither moves nor
        // reports that the point was reached.
        if (movePlan > 0f)
        {
            // Subtracts the X actually covered since the last frame. Example: planning from 3 to 7
            // gives 4, and after moving 0.5 it is 3.5.
            movePlan -= base.gameObject.transform.position.x - oldX;
            oldX = base.gameObject.transform.position.x;
            MoveRight();
            // The move is issued before this check, so the frame in which the point is reached
            // still steps once more. Reaching MaxX also counts as arrival.
            if (movePlan <= 0f || MaxX <= base.transform.position.x)
            {
                Brain.OnPointReached();
            }
        }
        else if (movePlan < 0f)
        {
            movePlan += oldX - base.gameObject.transform.position.x;
            oldX = base.gameObject.transform.position.x;
            MoveLeft();
            if (movePlan >= 0f || MinX >= base.transform.position.x)
            {
                Brain.OnPointReached();
            }
        }
    }

    protected override void OnLand()
    {
        base.OnLand();
        state = SlimerEnemyState.Stand;
        // Each landing counts as reaching a point, so the brain picks its next action after every
        // jump.
        Brain.OnPointReached();
    }

    protected override void OnFly()
    {
        base.OnFly();
        // Neither Fly nor any other state outside the switch does anything in MakeActions, so an
        // airborne slime makes no plans.
        state = SlimerEnemyState.Fly;
    }

    protected override void OnStuck()
    {
        base.OnStuck();
        Brain.OnStuck();
    }

    public void PlanJumpLeft()
    {
        // Jumps and single moves act at once through the base movement methods instead of being
        // stored as a plan.
        JumpLeft();
    }

    public void PlanJumpRight()
    {
        JumpRight();
    }

    /// <summary>
    /// Following, turning and attacking are deliberately empty for the slime, which does its harm
    /// by contact in OnCollision and MakeActions.
    /// </summary>
    public void PlanFollowTarget()
    {
    }

    public void PlanMoveToPoint(Vector2 point)
    {
        state = SlimerEnemyState.MoveToPoint;
        // Only X is used. The point's Y is ignored.
        movePlan = point.x - base.gameObject.transform.position.x;
        oldX = base.gameObject.transform.position.x;
    }

    public void PlanWait(float time)
    {
        state = SlimerEnemyState.Stand;
        // A time of 0 makes the next MakeActions report that waiting has ended.
        standTime = time;
    }

    public void PlanMoveRight()
    {
        MoveRight();
    }

    public void PlanMoveLeft()
    {
        MoveLeft();
    }

    public void TurnToTarget()
    {
    }

    public void Attack()
    {
    }

    public IBrain Brain
    {
        get
        {
            return brain;
        }
        set
        {
            // Setting a brain links it back to this enemy. Assigning it in the constructor means
            // the link exists before Init runs.
            brain = value;
            if (brain != null)
            {
                brain.Enemy = this;
            }
        }
    }

    public Vector2 LeftUpLimit
    {
        get
        {
            // The patrol bounds are MinX and MaxX at the slime's current height, so brains always
            // aim at its own Y.
            return new Vector2(MinX, Position.y);
        }
    }

    public Vector2 RightBottomLimit
    {
        get
        {
            return new Vector2(MaxX, Position.y);
        }
    }

    public Vector3 TargetPosition
    {
        get
        {
            return target.transform.position;
        }
    }

    protected enum SlimerEnemyState
    {
        Stand,
        Fly,
        MoveToPoint,
    }
}
