/*
 * Drives a ground-walking actor with a head and an aimable part. The input methods only write
 * currentMoveVector or the aim angle. On each step ApplyMove picks the run, idle or jump animation
 * from grounding, faces the body along the move direction, turns the head, adds any accumulated
 * external push, then checks whether the actor is stuck. Move and idle transitions are remembered,
 * so subclasses can switch in other run or idle animations through SwitchAnimationState. While an
 * action animation plays, horizontal input and facing are frozen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WalkerBehaviour : StatefulActorBehaviour {
    private const float MIN_DISTANCE_DELTA = 0.01f;
    // If this character is facing right,  the character will turn upper to this angle.
    protected float _CHARACTER_FRONT_DIRECTION_ANGLE = 90F;

    // If this character is facing left,  the character will turn upper to this angle.
    protected float _CHARACTER_BACK_DIRECTION_ANGLE = 270F;

    // (for rotate)
    protected const float _CHARACTER_FRONT_DIRECTION = 1F;

    // (for rotate)
    protected const float _CHARACTER_BACK_DIRECTION = -1F;

    // Move speed on ground
    public float groundSpeed = 4F;

    // Move speed on air
    public float airSpeed = 4F;

    /// <summary>
    /// Built from groundSpeed and airSpeed in Init, so later changes to those fields do not affect
    /// movement.
    /// </summary>
    private Vector3 moveLeftVector;
    private Vector3 moveRightVector;
    private Vector3 moveAirLeftVector;
    private Vector3 moveAirRightVector;

    protected GameObject _backBone;
    
    /// <summary>
    /// Stays 0 unless a subclass sets it; MakeActions resets the aim part to this angle, so LookUp
    /// and LookDown last only until the next MakeActions call.
    /// </summary>
    protected float _ARMS_NORMAL_ANGLE;
    protected float _ARMS_UP_ANGLE = -20F;
    protected float _ARMS_DOWN_ANGLE = 25F;
    
    /// <summary>
    /// Head yaw used once the actor is dead; Init picks +30 or -30 at random.
    /// </summary>
    private float deadHeadRotation = 30;
    
    //jump timeout
    private float jumpTimeout = 0.1F;
    /// <summary>
    /// A jump is accepted only when the controller is grounded and more than 0.1 s has passed since
    /// the last accepted jump.
    /// </summary>
    private float _lastJumpTime = 0;
    
    public float jumpMul = GameConstants.ACTOR_JUMP_MUL_NORMAL;
    
    protected GameObject lookRollingPart;
    private GameObject _head;
    private float _lastHeadHorizontalAngle;
    /// <summary>
    /// Shared by all walkers: the head's yaw offset, with its sign set by facing.
    /// </summary>
    private static float _headHorizontalAngle = 30;
    
    private float lastX = 0;
    private int stuckCount = 0;
    
    /// <summary>
    /// Push accumulated during a step; ApplyMoveWalker adds it to horizontal speed once and then
    /// clears it.
    /// </summary>
    protected float externalHorizontalForce;
    
    /// <summary>
    /// The last transitions that led to Move and to Idle; ApplyMoveWalker reuses them instead of
    /// fixed names.
    /// </summary>
    protected string CurrentMoveAnimationTransition { get; set; }
    protected string CurrentIdleAnimationTransition { get; set; }
    
    protected override Dictionary<string, string> GetAnimationTransitionMap() {
        Dictionary<string, string> result = new Dictionary<string, string>();
        result.Add ("toIdle", "base.idle");
        result.Add ("toRun", "base.run");
        result.Add ("toJump", "base.jump");
        
        return result;
    }
    
    protected override Dictionary<string, StatefulActorBehaviour.ActorState> GetAnimationStateMap() {
        Dictionary<string, StatefulActorBehaviour.ActorState> result = new Dictionary<string, StatefulActorBehaviour.ActorState>();
        result.Add ("base.idle", StatefulActorBehaviour.ActorState.Idle);
        result.Add ("base.run", StatefulActorBehaviour.ActorState.Move);
        result.Add ("base.jump", StatefulActorBehaviour.ActorState.Fall);
        
        return result;
    }
    
    /// <summary>
    /// Animator state names whose start and end raise OnActionStarted and OnActionEnded in the base
    /// class.
    /// </summary>
    protected override IList<string> GetActionAnimations() {
        List<string> result = new List<string>();
        result.Add ("base.reload");
        result.Add ("base.harm");
        result.Add ("base.attack");
        
        return result;
    }
    
    protected virtual void OnStuck() { }
    
    /// <summary>
    /// Subclasses with a different hierarchy override these paths; if a path is missing, Find
    /// returns null and Init throws.
    /// </summary>
    protected virtual GameObject getHead() {
        return transform.Find("body/root/head").gameObject;
    }

    protected virtual GameObject getLookRollingPart() {
        return transform.Find("body/root/hands").gameObject;
    }
    
    public override void Init() {
        base.Init();
        moveLeftVector = new Vector3(-groundSpeed, 0, 0);
        moveRightVector = new Vector3(groundSpeed, 0, 0);
        moveAirLeftVector = new Vector3(-airSpeed, 0, 0);
        moveAirRightVector = new Vector3(airSpeed, 0, 0);
        _head = getHead();
        lookRollingPart = getLookRollingPart ();
        _lastHeadHorizontalAngle = _head.transform.localEulerAngles.y;
        _characterController = GetComponent<CharacterController>();
        _characterInitialPositionZ = transform.position.z;
        // The order matters: base.Init must have built the maps before this first switch, and the
        // head must be found before anything rotates it.
        SwitchAnimationState ("toIdle");
        CurrentMoveAnimationTransition = "toRun";
        CurrentIdleAnimationTransition = "toIdle";
        
        gravityEffected = true;
        // Random.Range with int bounds excludes the maximum, so it yields 0 or 1, an even pick of
        // tilt direction.
        deadHeadRotation = UnityEngine.Random.Range(0, 2) == 0 ? 30 : -30;
    }

    public override void Kill(DeathType deathType) {
        base.Kill(deathType);
    }
    
    protected override void MakeActions() {
        base.MakeActions();
        LookAngle(_ARMS_NORMAL_ANGLE);
    }
    
    protected override void ApplyMove() {
        ApplyMoveWalker();
        CheckStuck();
    }
    
    /// <summary>
    /// Eight Move steps in a row with at most 0.01 of horizontal progress fire OnStuck once and
    /// restart the count.
    /// </summary>
    private void CheckStuck() {
        if (CurrentActorState == StatefulActorBehaviour.ActorState.Move) {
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
    /// Set on every airborne step, so OnLand fires on exactly the first grounded step that follows.
    /// </summary>
    private bool wasInAir;
    
    private void ApplyMoveWalker() {
        if (_characterController.isGrounded) {
            // During an action the action animation and facing are left alone, but landing is
            // still reported.
            if (CurrentActorState != StatefulActorBehaviour.ActorState.Action) {
                if (! IsNotMoving()) {
                    SwitchAnimationState(CurrentMoveAnimationTransition);
                } else {
                    SwitchAnimationState(CurrentIdleAnimationTransition);
                }
                // Zero x speed passes -1 here, but RotateCharacterToMoveDirection keeps the
                // current facing when not moving, so standing still does not turn the body left.
                RotateCharacterToMoveDirection(currentMoveVector.x > 0 ? 1 : -1);
            }
            
            if (wasInAir) {
                wasInAir = false;
                OnLand();
            }
        } else {
            wasInAir = true;
            // Any airborne step switches to the jump animation, even during an action.
            SwitchAnimationState ("toJump");
        }

        RotateHeadHorizontalToMoveDirection();
        // Scaling by 0.015 / deltaTime turns the push into speed for this step; for example, a
        // push of 2 at deltaTime 0.02 adds 1.5. The step is skipped when deltaTime is 0 to avoid
        // dividing by zero.
        if (Time.deltaTime != 0) currentMoveVector.x += externalHorizontalForce * 0.015f / Time.deltaTime;
        externalHorizontalForce = 0;
    }
    
    public void RotateCharacterToMoveDirection(float moveDirection) {
        // The yaw changes only while moving; otherwise the present yaw is kept.
        float y_rotation = IsNotMoving() ?
            transform.localEulerAngles.y :
                (moveDirection > 0 ?
                 _CHARACTER_FRONT_DIRECTION_ANGLE :
                 _CHARACTER_BACK_DIRECTION_ANGLE);

        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y_rotation, transform.localEulerAngles.z);
    }
    
    /// <summary>
    /// Unlike RotateCharacterToMoveDirection, this turns the body even when standing still.
    /// </summary>
    public void RotateCharacterToDirection(float direction) {
        float y_rotation = direction > 0 ?
                _CHARACTER_FRONT_DIRECTION_ANGLE :
                _CHARACTER_BACK_DIRECTION_ANGLE;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y_rotation, transform.localEulerAngles.z);
    }
    
    public void RotateHeadHorizontalToMoveDirection() {
        if (! IsDead()) {
            // Facing left is detected as a yaw within 1 degree of 270, which turns the head to
            // -30; otherwise it turns to +30. The head also takes the body's x and z angles as its
            // own local angles.
            if (Mathf.Abs(transform.localEulerAngles.y - _CHARACTER_BACK_DIRECTION_ANGLE) < 1) {
                _head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (-_headHorizontalAngle), transform.localEulerAngles.z);
            } else {
                _head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, (_headHorizontalAngle), transform.localEulerAngles.z);
            }
            
        } else {
            _head.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, deadHeadRotation, transform.localEulerAngles.z);
        }
    }
    
    /// <summary>
    /// Ignored during an action; ground or air speed is chosen by IsInAir. The speed is assigned
    /// rather than added, so the last call in a step wins.
    /// </summary>
    public void MoveLeft() {
        if (CurrentActorState != StatefulActorBehaviour.ActorState.Action) {
            currentMoveVector.x = ! IsInAir() ? moveLeftVector.x : moveAirLeftVector.x;
        }
    }
    
    public void MoveRight() {
        if (CurrentActorState != StatefulActorBehaviour.ActorState.Action){
            currentMoveVector.x = ! IsInAir() ? moveRightVector.x : moveAirRightVector.x;
        }
    }
    
    public void LookUp() {
        LookAngle(_ARMS_UP_ANGLE);
    }
    
    public void LookDown() {
        LookAngle(_ARMS_DOWN_ANGLE);
    }
    
    public void SetJumpMul(float mul) {
        jumpMul = mul;
    }
    
    public virtual void Jump() {
        // Vertical speed is set to 10 times jumpMul; for example, SetJumpMul(1.5) gives 15.
        if (_characterController.isGrounded && jumpTimeout + _lastJumpTime < Time.time) {
            _lastJumpTime = Time.time;
            currentMoveVector.y = 10 * jumpMul;
        }
    }

    /// <summary>
    /// Being airborne always counts as moving, whatever the horizontal speed.
    /// </summary>
    public bool IsNotMoving() {
        return _characterController.isGrounded && System.Math.Abs(currentMoveVector.x) < NOT_MOVING_SPEED;
    }
    
    /// <summary>
    /// Pitches the aim part about its local x axis and keeps its y and z; LookUp passes -20 and
    /// LookDown passes 25.
    /// </summary>
    public void LookAngle(float verticalAngle) {
        lookRollingPart.transform.localEulerAngles = new Vector3(verticalAngle, lookRollingPart.transform.localEulerAngles.y, lookRollingPart.transform.localEulerAngles.z);
    }
    
    /// <summary>
    /// Returns Unity's stored Euler x, which lies in 0..360, so an aim of -20 reads back as 340.
    /// </summary>
    public float GetLookAngle() {
        return lookRollingPart.transform.localEulerAngles.x;
    }

    public Vector3 GetLookDirection() {
        return lookRollingPart.transform.forward;
    }

    /// <summary>
    /// After the base class sets the actor state, a transition that led to Move or Idle is stored
    /// as the current move or idle transition, so later ApplyMove calls keep using it.
    /// </summary>
    protected override void SwitchAnimationState(string animationTransition) {
        base.SwitchAnimationState(animationTransition);
        if (CurrentActorState == StatefulActorBehaviour.ActorState.Move) {
            CurrentMoveAnimationTransition = animationTransition;
        } else if (CurrentActorState == StatefulActorBehaviour.ActorState.Idle) {
            CurrentIdleAnimationTransition = animationTransition;
        }
    }

    /// <summary>
    /// Hook called once, on the first grounded step after being airborne.
    /// </summary>
    protected virtual void OnLand() { }
}
