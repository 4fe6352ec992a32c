/*
 * Shared logic for enemies that walk along platforms under the direction of an IBrain. Each frame
 * MakeActions tells the brain when the player's reachability changes, then carries out the plan
 * the brain last chose: follow, move to a point, walk one way, or wait. It calls back into the
 * brain when a point is reached, a wait ends, or the walker lands or gets stuck. The walkable x
 * range is measured by raycasts against the ground and is recalculated whenever the walker's
 * height changes noticeably. A Brain must be assigned before Init, which calls it; Init also finds
 * the player to use as the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public abstract class WalkerEnemyBehaviour : WalkerBehaviour, IEnemyBehaviour, IPhysObject
{
    /// <summary>
    /// Extra slack on each side of the walk range within which the target still counts as
    /// reachable.
    /// </summary>
    private const float TARGET_ACCESSABILITY_OFFSET = 1.0f;

    private const float WALK_EDGE_OFFSET = 0.0f;
    private const float WALK_WALL_CHECK_GROUND_OFFSET = 0.5f;

    /// <summary>
    /// Largest vertical gap, in units, at which the target counts as being on the same level.
    /// </summary>
    private const float CHARACTER_LEVEL_DIFFERENCE = 1.7f;

    private const float MIN_REACT_DISTANCE = 1.0f;
    private const float BOUNDS_RECALC_DIFFERENCE = 0.3f;
    private const float RAYCAST_STEP = 0.5f;
    
    protected enum WalkerEnemyState { Stand, MoveToPoint, Follow, MoveRight, MoveLeft }

    /// <summary>
    /// oldX is the x position at the previous MoveFree step; oldY is the height at the last bounds
    /// calculation.
    /// </summary>
    private float oldX;
    private float oldY;

    /// <summary>
    /// Walkable x range on the current platform, filled by CalculateBounds during Init and later
    /// recalculations.
    /// </summary>
    public float maxWalkX;
    public float minWalkX;

    /// <summary>
    /// Signed distance still to travel in MoveToPoint: positive means right, negative means left.
    /// </summary>
    private float movePlan;

    protected GameObject target;

    protected TargetState oldTargetState;

    private WalkerEnemyState state;
    /// <summary>
    /// Seconds left in a Stand plan; zero means no wait is pending.
    /// </summary>
    private float standTime;

    protected IBrain brain;

    public WalkerEnemyBehaviour()
    {
        Brain = null;
    }

    /// <summary>
    /// Setting a brain also gives it a back-reference to this enemy; a null value is stored without
    /// linking.
    /// </summary>
    public IBrain Brain
    {
        get { return brain; }
        set { 
            brain = value;
            if(brain != null)
            {
                brain.Enemy = this;
            }
        }
    }

    protected override Dictionary<string, string> GetAnimationTransitionMap()
    {
        Dictionary<string, string> map = new Dictionary<string, string>();

        map.Add("toIdle", "base.idle");
        map.Add("toRun", "base.run");
        map.Add("toJump", "base.jump");
        map.Add("toFollow", "base.follow");
        map.Add("toAttack", "base.attack");
        map.Add("toDeath1", "base.death1");
        map.Add("toDeath2", "base.death2");
        map.Add("toHarm", "base.harm");

        return map;
    }

    /// <summary>
    /// Both maps replace the base maps rather than extend them; attack, death and harm count as
    /// Action, and both run and follow count as Move.
    /// </summary>
    protected override Dictionary<string, ActorState> GetAnimationStateMap()
    {
        Dictionary<string, ActorState> map = new Dictionary<string, ActorState>();

        map.Add("base.idle", ActorState.Idle);
        map.Add("base.run", ActorState.Move);
        map.Add("base.jump", ActorState.Fall);
        map.Add("base.follow", ActorState.Move);
        map.Add("base.attack", ActorState.Action);
        map.Add("base.death1", ActorState.Action);
        map.Add("base.death2", ActorState.Action);
        map.Add("base.harm", ActorState.Action);

        return map;
    }

    public override void Init()
    {
        base.Init();
        oldTargetState = TargetState.Inaccessable;
        target = GameObject.FindObjectOfType<PlayerBehaviour>().gameObject;
        oldY = gameObject.transform.position.y;
        CalculateBounds();
        Brain.OnEnemyInit();
    }

    /// <summary>
    /// Starts from the x extent of the ground collider below, then narrows it on each side to the
    /// nearer of a wall or an actual edge. If no ground is hit below, the previous bounds are kept.
    /// </summary>
    private void CalculateBounds()
    {
        RaycastHit ray;
        int groundLayerMask = 256;
        if (Physics.Raycast(gameObject.transform.position, Vector3.down, out ray, float.MaxValue, groundLayerMask))
        {
            maxWalkX = ray.collider.bounds.max.x;
            minWalkX = ray.collider.bounds.min.x;

            Vector3 floorPoint = ray.point;
            // Casts left from half a unit above the floor to detect a wall. A wall inside the
            // platform's extent becomes the limit; otherwise the edge is searched for no farther
            // than the wall.
            if (Physics.Raycast(floorPoint + Vector3.up * WALK_WALL_CHECK_GROUND_OFFSET, Vector3.left, out ray, float.MaxValue, groundLayerMask))
            {
                if (minWalkX < ray.point.x)
                {
                    minWalkX = ray.point.x;
                }
                else
                {
                    minWalkX = FindClosestEdge(gameObject.transform.position, true, Math.Abs(ray.point.x - gameObject.transform.position.x));
                }
            }
            else
            {
                // With no wall to the left, the edge search is unbounded and ends only when the
                // ground changes height or disappears.
                minWalkX = FindClosestEdge(gameObject.transform.position, true, float.MaxValue);
            }

            // The same checks, mirrored to the right, set maxWalkX.
            if (Physics.Raycast(floorPoint + Vector3.up * WALK_WALL_CHECK_GROUND_OFFSET, Vector3.right, out ray, float.MaxValue, groundLayerMask))
            {
                if (maxWalkX > ray.point.x)
                {
                    maxWalkX = ray.point.x;
                }
                else
                {
                    maxWalkX = FindClosestEdge(gameObject.transform.position, false, Math.Abs(ray.point.x - gameObject.transform.position.x));
                }
            }
            else
            {
                maxWalkX = FindClosestEdge(gameObject.transform.position, false, float.MaxValue);
            }
        }
    }

    public override void DoHarm(HarmDTO harmDto)
    {
        base.DoHarm(harmDto);

        // The hurt animation plays only if health is still above zero after the base call.
        if (healthPoints > 0)
        {
            DoAnimationAction("toHarm");
        }
    }

    public override void Kill(DeathType deathType)
    {
        base.Kill(deathType);
        // Random.Range with int arguments excludes the maximum, so one of the two death animations
        // is chosen.
        string deathAnimation = new string[] { "toDeath1", "toDeath2" }[UnityEngine.Random.Range(0, 2)];
        DoAnimationAction(deathAnimation);
        disableObject();
    }

    /// <summary>
    /// Moves this object and its children to the decoration layer and disables this component.
    /// </summary>
    public void disableObject()
    {
        SetLayerRecursively(GameTechConstants.DECORATION_LAYER);
        enabled = false;
    }

    /// <summary>
    /// Returns the hit point on the ground below pos, or the zero vector when nothing is hit.
    /// </summary>
    private Vector3 FindFloorUnder(Vector3 pos)
    {
        RaycastHit ray;
        int groundLayerMask = 768;
        if (Physics.Raycast(pos, Vector3.down, out ray, float.MaxValue, groundLayerMask))
        {
            return ray.point;
        }
        else
        {
            return new Vector3();
        }
    }

    /// <summary>
    /// Walks from pos in RAYCAST_STEP increments, casting down at each step, and returns the far
    /// side of the last collider found at the starting floor height.
    /// </summary>
    private float FindClosestEdge(Vector3 pos, bool left, float maxDistance)
    {
        float runningDistance = 0;
        Vector3 start = pos;
        Vector3 prev = pos;
        float edge = pos.x;
        int groundLayerMask = 768;

        Vector3 floor = FindFloorUnder(pos);

        while (runningDistance < maxDistance)
        {
            RaycastHit ray;
            if (Physics.Raycast(start, Vector3.down, out ray, float.MaxValue, groundLayerMask))
            {
                // A height change of more than 0.1 means the walk has left the starting floor, so
                // the last edge seen on that floor is returned.
                if (Math.Abs(ray.point.y - floor.y) > 0.1f)
                {
                    return edge;
                }
                else
                {
                    // Records the collider boundary under this step rather than the probe
                    // position.
                    edge = left ? ray.collider.bounds.min.x : ray.collider.bounds.max.x;
                }
            }
            else
            {
                return edge;
            }

            runningDistance += RAYCAST_STEP;
            prev = start;
            start += (left ? Vector3.left : Vector3.right) * RAYCAST_STEP;
        }

        // No edge was found within maxDistance, so the limit itself is the bound. For example,
        // from x 3 going left with maxDistance 1.2, probes at 3, 2.5 and 2 all hit the same floor
        // and 1.8 is returned.
        return left ? pos.x - maxDistance : pos.x + maxDistance;
    }

    protected override void MakeActions()
    {
        base.MakeActions();

        // The brain is notified only on a change; oldTargetState starts as Inaccessable, so a
        // first reading of any other state fires at once.
        TargetState newState = GetTargetState();
        if (newState != oldTargetState)
        {
            Brain.OnTargetStateChange(newState);
            oldTargetState = newState;
        }

        switch (state)
        {
            case WalkerEnemyState.Follow:
                MoveToTarget();
                break;
            case WalkerEnemyState.MoveToPoint:
                MoveFree();
                break;
            case WalkerEnemyState.MoveRight:
                MoveRight();
                break;
            case WalkerEnemyState.MoveLeft:
                MoveLeft();
                break;
            case WalkerEnemyState.Stand:
                // Counts a pending wait down and notifies the brain once when it expires;
                // standTime then stays at zero, so the Stand state idles without repeated
                // callbacks.
                if (standTime > 0.0f)
                {
                    standTime -= Time.deltaTime;
                    if (standTime <= 0.0f)
                    {
                        standTime = 0.0f;
                        Brain.OnWaitingEnded();
                    }
                }
                break;
        }

        // Recalculates the walk range after the walker moves more than 0.3 units vertically, for
        // example by falling to another platform.
        if(Math.Abs(oldY - gameObject.transform.position.y) > BOUNDS_RECALC_DIFFERENCE)
        {
            CalculateBounds();
            oldY = gameObject.transform.position.y;
        }

    }


    /// <summary>
    /// Subtracts the distance actually travelled since the last step from movePlan and keeps
    /// walking until the plan is used up, then tells the brain. From x 2 toward 5 the plan is 3;
    /// the first step subtracts nothing, and later positions 3.2, 4.5 and 5.1 leave 1.8, 0.5 and
    /// -0.1, which triggers OnPointReached. A plan of exactly zero moves nothing and reports
    /// nothing.
    /// </summary>
    private void MoveFree()
    {
        if (movePlan > 0)
        {
            movePlan -= (gameObject.transform.position.x - oldX);
            oldX = gameObject.transform.position.x;
            MoveRight();
            if (movePlan <= 0)
            {
                Brain.OnPointReached();
            }
        }
        else if (movePlan < 0)
        {
            movePlan += (oldX - gameObject.transform.position.x);
            oldX = gameObject.transform.position.x;
            MoveLeft();
            if (movePlan >= 0)
            {
                Brain.OnPointReached();
            }
        }
    }

    /// <summary>
    /// With the walker at x 0 and range -2 to 2, a target on the same level at x 0.5 is Near, at x
    /// 2.8 Accessable (the limit is 3), and at x 3.5 Visible; a target 2 units higher is
    /// Inaccessable at any x.
    /// </summary>
    protected virtual TargetState GetTargetState()
    {
        if (Math.Abs(target.transform.position.y - gameObject.transform.position.y) <= CHARACTER_LEVEL_DIFFERENCE)
        {
            if (Math.Abs(target.transform.position.x - gameObject.transform.position.x) <= MIN_REACT_DISTANCE)
            {
                return TargetState.Near;
            }
            else if (target.transform.position.x >= minWalkX - TARGET_ACCESSABILITY_OFFSET && target.transform.position.x <= maxWalkX + TARGET_ACCESSABILITY_OFFSET)
            {
                return TargetState.Accessable;
            }
            else
            {
                return TargetState.Visible;
            }
        }
        return TargetState.Inaccessable;
    }

    private void MoveToTarget()
    {
        // Steps toward the target each frame; at equal x no move is issued.
        float playerOffset = target.transform.position.x - gameObject.transform.position.x;
        if (playerOffset > 0)
        {
            MoveRight();
        }
        else if (playerOffset < 0)
        {
            MoveLeft();
        }
    }

    public virtual void PlanFollowTarget()
    {
        CurrentMoveAnimationTransition = "toFollow";
        state = WalkerEnemyState.Follow;
    }

    public void PlanMoveToPoint(Vector2 point)
    {
        CurrentMoveAnimationTransition = "toRun";
        state = WalkerEnemyState.MoveToPoint;
        // Records the signed distance and the starting x that MoveFree consumes.
        movePlan = point.x - gameObject.transform.position.x;
        oldX = gameObject.transform.position.x;
    }

    public void PlanWait(float time)
    {
        state = WalkerEnemyState.Stand;
        // Clamping to float.Epsilon keeps a zero or negative wait positive, so the Stand branch
        // still fires OnWaitingEnded on the next frame.
        standTime = Math.Max(time, float.Epsilon);
    }

    public void PlanMoveRight()
    {
        state = WalkerEnemyState.MoveRight;
    }

    public void PlanMoveLeft()
    {
        state = WalkerEnemyState.MoveLeft;
    }

    /// <summary>
    /// Faces right, jumps, then keeps walking right; PlanJumpLeft does the same to the left.
    /// </summary>
    public void PlanJumpRight()
    {
        RotateCharacterToDirection(1.0f);
        Jump();
        state = WalkerEnemyState.MoveRight;
    }

    public void PlanJumpLeft()
    {
        RotateCharacterToDirection(-1.0f);
        Jump();
        state = WalkerEnemyState.MoveLeft;
    }

    public void TurnToTarget()
    {
        RotateCharacterToDirection(target.transform.position.x - gameObject.transform.position.x > 0 ? 1.0f : -1.0f);
    }


    public virtual void Attack()
    {
        DoAnimationAction("toAttack");
    }

    /// <summary>
    /// Only x carries data in these limits; y is always 0.
    /// </summary>
    public Vector2 LeftUpLimit {
        get { return new Vector2(minWalkX, 0); }
    }

    public Vector2 RightBottomLimit {
        get { return new Vector2(maxWalkX, 0); }
    }

    public Vector3 TargetPosition
    {
        get { return target.transform.position; }
    }

    /// <summary>
    /// Stuck, attack-done and land events are passed on to the brain, after base handling where
    /// there is one.
    /// </summary>
    protected override void OnStuck()
    {
        base.OnStuck();
        Brain.OnStuck();
    }

    public virtual void OnAttackDone()
    {
        Brain.OnAttacked();
    }

    protected float DistanceToTarget()
    {
        return Vector3.Distance(target.transform.position, gameObject.transform.position);
    }

    public override void OnVanish()
    {
        Renderer rend = gameObject.GetComponentInChildren<Renderer>();
        // The decay effect plays only when a child renderer is visible to some camera, at the
        // object's local position.
        if(rend && rend.isVisible)
        {
            EffectDispatcher.PlayMeatDecay(gameObject.transform.localPosition);
        }
    }

    protected override void OnLand()
    {
        base.OnLand();
        Brain.OnLand();
    }
}
