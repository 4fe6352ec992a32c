/*
 * Drives a slime enemy that crawls along a floor or a ceiling and leaps between them. MoveLeft,
 * MoveRight, JumpLeft and JumpRight only set fields, and ApplyMove consumes them on each step.
 * During a leap the saved fly vector is held with gravity off until the controller touches the
 * opposite surface; the slimer then lands, flips its orientation and switches gravity. Walk limits
 * come from the bounds of the last collider it hit. A stuck check counts steps in the Move state
 * without horizontal progress and calls OnStuck after eight of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlimerBehaviour : StatefulActorBehaviour {
    /// <summary>
    /// A horizontal change per step at or below this counts as no progress in CheckStuck.
    /// </summary>
    private const float MIN_DISTANCE_DELTA = 0.01f;
    /// <summary>
    /// Direction of the current or next leap: set true after landing on a floor, so leaps go up
    /// toward a ceiling, and false after landing on a ceiling.
    /// </summary>
    private bool toUp;
    protected bool isFlying = true;
    /// <summary>
    /// Velocity held constant for the whole leap: a unit direction times flySpeed.
    /// </summary>
    private Vector3 lastFlyVector;
    private float flySpeed = 30f;
    private float minWalkX;
    private float maxWalkX;
    private Vector3 moveLeftVector;
    private Vector3 moveRightVector;
    /// <summary>
    /// Leap angle from the horizontal, 45 degrees; the sign of its sine picks up or down.
    /// </summary>
    private float jumpAngle = Mathf.PI/4;
    /// <summary>
    /// Jump requests wait here and run in ApplyMoveSlimer only while on a surface; a jump requested
    /// mid-leap is cleared without running.
    /// </summary>
    private bool planedJump;
    private Vector3 planedDir;
    protected float MaxX { get { return maxWalkX; } }
    protected float MinX { get { return minWalkX; } }
    
    private float lastX = 0;
    private int stuckCount = 0;

    protected override Dictionary<string, string> GetAnimationTransitionMap() {
        Dictionary<string, string> result = new Dictionary<string, string>();
        result.Add ("toIdle", "base.idle");
        result.Add ("toRun", "base.run");
        result.Add ("toJump", "base.jump");
        result.Add ("toDeath", "base.death");

        return result;
    }
    
    protected override Dictionary<string, StatefulActorBehaviour.ActorState> GetAnimationStateMap() {
        Dictionary<string, StatefulActorBehaviour.ActorState> result = new Dictionary<string, StatefulActorBehaviour.ActorState>();
        result.Add ("base.idle", StatefulActorBehaviour.ActorState.Idle);
        result.Add ("base.run", StatefulActorBehaviour.ActorState.Move);
        result.Add ("base.jump", StatefulActorBehaviour.ActorState.Fall);
        result.Add ("base.death", StatefulActorBehaviour.ActorState.Action);
        
        return result;
    }
    
    public override void Init() {
        base.Init();
        moveLeftVector = new Vector3(-4, 0, 0);
        moveRightVector = new Vector3(4, 0, 0);
        SwitchAnimationState ("toIdle");
        
        // Starts airborne with toUp false, so the first steps hold lastFlyVector and wait for
        // contact below under normal gravity.
        this.gravityEffected = true;
        toUp = false;
        isFlying = true;
        this.SwitchNormalGravity();
    }
    
    /// <summary>
    /// Zero gravity for the straight-line leap; either of the other gravity switches restores the
    /// enemy layer on landing.
    /// </summary>
    public void SwitchOffGravity() {
        gravityMultiplier = 0;
        SetLayerRecursively (GameTechConstants.LADDER_IGNORE_ENEMY_LAYER);
    }
    
    public void SwitchNormalGravity() {
        gravityMultiplier = 1;
        SetLayerRecursively (GameTechConstants.ENEMY_LAYER);
    }
    
    /// <summary>
    /// A multiplier of -1 reverses the pull, holding the slimer on the ceiling it landed on.
    /// </summary>
    public void SwitchReverseGravity() {
        gravityMultiplier = -1;
        SetLayerRecursively (GameTechConstants.ENEMY_LAYER);
    }

    /// <summary>
    /// The kill is reported after Destroy because Unity delays destruction until the end of the
    /// frame, so gameObject is still usable in the callback.
    /// </summary>
    public override void Kill(DeathType deathType) {
        EffectDispatcher.PlayBloodSlimer(gameObject.transform.localPosition);
        Destroy(gameObject);
        GameController.getInstance().OnActorKilled(gameObject, deathType);
    }
    
    protected override void ApplyMove() {
        ApplyMoveSlimer();
        CheckStuck();
    }
    
    private void CheckStuck() {
        if (CurrentActorState == StatefulActorBehaviour.ActorState.Move) {
            // Example: in the Move state, if x changes by 0.005 on each of eight steps in a row,
            // OnStuck fires and the count restarts; any step over 0.01, or any state other than
            // Move, resets it.
            if (System.Math.Abs(lastX - transform.position.x) <= MIN_DISTANCE_DELTA) {
                ++stuckCount;
            } else {
                stuckCount = 0;
            }
            
            if (stuckCount >= 8) {
                OnStuck();
                stuckCount = 0;
            }
        } else {
            stuckCount = 0;
        }
        
        lastX = transform.position.x;
    }
    
    /// <summary>
    /// The walkable x range is the touched collider's span inset by the controller radius; for
    /// example, bounds 2..10 with radius 0.5 give 2.5..9.5. The ends are swapped when the collider
    /// is narrower than the body.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit) {
        if (_characterController != null) {
            maxWalkX = hit.collider.bounds.max.x - _characterController.radius;
            minWalkX = hit.collider.bounds.min.x + _characterController.radius;
            if (minWalkX > maxWalkX) {
                float _tmp = minWalkX;
                minWalkX = maxWalkX;
                maxWalkX = _tmp;
            }
        }
    }
    
    private void SetRotation(float angle) {
        transform.eulerAngles = new Vector3 (0, 0, angle);
    }
    
    /// <summary>
    /// Shots have no effect on the slimer.
    /// </summary>
    public override void ApplyShotEffect (ShotDTO dto) {}
    
    private void ApplyMoveSlimer() {
        if (isFlying) {
            SwitchAnimationState("toJump");
            
            // The move vector is overwritten with the saved fly vector on each step of a leap, so
            // horizontal input cannot steer it.
            currentMoveVector = lastFlyVector;

            SetRotation(GetZAngleByDirection(currentMoveVector));
            
            // An upward leap ends on a hit above, which turns the body upside down and reverses
            // gravity; a downward leap ends on a hit below with normal gravity. Each landing flips
            // toUp, so the next leap heads back the other way.
            if (toUp) {
                if ((_characterController.collisionFlags & CollisionFlags.Above) != 0) {
                    isFlying = false;
                    toUp = false;
                    SetRotation(180);
                    OnLand();
                    SwitchReverseGravity();
                }
            } else {
                if ((_characterController.collisionFlags & CollisionFlags.Below) != 0) {
                    isFlying = false;
                    toUp = true;
                    SetRotation(0);
                    OnLand();
                    SwitchNormalGravity();
                }
            }
            
            // Clears any jump requested during the leap.
            planedJump = false;
        } else {
            if (IsNotMoving()) {
                SwitchAnimationState("toIdle");
            } else {
                SwitchAnimationState("toRun");
            }
            
            // A queued jump starts on the next step spent on a surface.
            if (planedJump) {
                JumpToDir(planedDir);
                planedJump = false;
            }
        }
    }
    
    /// <summary>
    /// Tilts the body along the flight line, but angles beyond ±90° are shifted by 180° so leftward
    /// flight is drawn like rightward flight; for example, direction (-1,1) gives atan2 135°, which
    /// returns -45°. Straight down returns 0.
    /// </summary>
    private float GetZAngleByDirection(Vector3 dir) {
        if (dir.x == 0 && dir.y < 0) return 0;

        float angle = Mathf.Atan2(dir.y, dir.x);
        return Mathf.Rad2Deg * ((angle > Mathf.PI/2 || angle < -Mathf.PI/2) ? angle - Mathf.PI : angle);
    }

    public bool IsNotMoving() {
        return System.Math.Abs(currentMoveVector.x) < NOT_MOVING_SPEED;
    }

    /// <summary>
    /// Horizontal speed is set only on a surface and only while the position is still right of
    /// minWalkX; otherwise the current x speed stays unchanged.
    /// </summary>
    public void MoveLeft()
    {
        if (! isFlying) {
            if (minWalkX < transform.position.x) currentMoveVector.x = moveLeftVector.x;
        }
    }
    
    public void MoveRight()
    {
        if (! isFlying) {
            if (maxWalkX > transform.position.x) currentMoveVector.x = moveRightVector.x;
        }
    }

    public void JumpToDir(Vector3 dir) {
        transform.TransformDirection(dir);
        isFlying = true;
        // JumpLeft and JumpRight build unit directions, so the leap speed equals flySpeed, 30.
        lastFlyVector = dir * flySpeed;
        SwitchOffGravity();
        OnFly();
    }
    
    /// <summary>
    /// A rightward leap from the floor gets planedDir (0.707, 0.707, 0); from a ceiling the y
    /// component becomes -0.707.
    /// </summary>
    public void JumpRight() {
        planedJump = true;
        planedDir = new Vector3(Mathf.Cos(jumpAngle), Mathf.Sin(jumpAngle) * (toUp ? 1 : -1), 0);
    }
    
    /// <summary>
    /// Uses π minus the leap angle, giving x = -0.707 with the same vertical size.
    /// </summary>
    public void JumpLeft() {
        planedJump = true;
        planedDir = new Vector3(Mathf.Cos(Mathf.PI - jumpAngle), Mathf.Sin(Mathf.PI - jumpAngle) * (toUp ? 1 : -1), 0);
    }

    /// <summary>
    /// Subclass hooks, called on landing, at the start of a leap, and when the stuck check fires.
    /// </summary>
    protected virtual void OnLand() { }
    protected virtual void OnFly() { }
    protected virtual void OnStuck() { }
}
