/*
 * Gives actors physics and health on top of the per-frame hooks of BaseEntityBehaviour, driving a
 * CharacterController each frame. Each Progress call first records whether the actor is airborne,
 * then moves it with the velocity left from the previous frame, then lets subclasses plan the next
 * frame's velocity through MakeActions and ApplyMove, and finally pins Z back to its starting
 * value. Damage goes through DoHarm, which lowers healthPoints and calls Kill once they reach
 * zero. Kill can destroy the object before it reports the death to GameController.
 */
using System;
using UnityEngine;

public class ActorBehaviour : BaseEntityBehaviour, IPhysObject
{
    /// <summary>
    /// Downward acceleration in units per second squared. MoveCharacter scales it by
    /// gravityMultiplier.
    /// </summary>
    private const float GRAVITY = 30f;
    private const float GROUND_FRICTION_COEF = 0.6f;
    private const float AIR_FRICTION_COEF_HORZ = 0.7f;
    private const float AIR_FRICTION_COEF = 0.95f;
    public const float NOT_MOVING_SPEED = 0.05f;

    public float gravity = 0.6f;
    public float healthPoints = 1f;
    protected bool gravityEffected;
    protected Animator _animator;
    protected CharacterController _characterController;
    protected Vector3 resultMoveVector;
    private Vector3 gravityForce;
    protected float _characterInitialPositionZ;
    protected bool _isInAir;
    /// <summary>
    /// Velocity in units per second. X and Z last only one frame, while Y carries over between
    /// frames as falling or jump speed.
    /// </summary>
    protected Vector3 currentMoveVector;
    protected bool actionsEnabled = true;
    private bool vanishWhenDie;
    protected float _characterOldJumpPositionY = float.MaxValue;
    public float gravityMultiplier = 1f;

    public override void Init()
    {
        base.Init();
        _characterController = base.GetComponent<CharacterController>();
        _characterInitialPositionZ = base.transform.position.z;
        _animator = base.GetComponent<Animator>();
        gravityForce = new Vector3(0f, -GRAVITY, 0f);
        currentMoveVector = Vector3.zero;
    }

    /// <summary>
    /// Applies harm before the effect, so the blood effect still plays on the shot that kills the
    /// actor.
    /// </summary>
    private void ApplyShot(ShotDTO dto)
    {
        DoHarm(new HarmDTO(dto.Damage, dto.DeathType));
        ApplyShotEffect(dto);
    }

    /// <summary>
    /// Applies the shot effect. Is called after DoHarm() in ApplyShot().
    /// </summary>
    public virtual void ApplyShotEffect(ShotDTO dto)
    {
        EffectDispatcher.PlayBloodMeat(dto.Point, dto.Normal);
    }

    /// <summary>
    /// Ignores harm once the actor is dead, so harm arriving after death never calls Kill again.
    /// Example: healthPoints 1 takes 0.4 harm and drops to 0.6; a further 0.6 brings it to 0, which
    /// triggers Kill.
    /// </summary>
    public virtual void DoHarm(HarmDTO harmDto)
    {
        if (IsDead())
        {
            return;
        }
        if (Debug.isDebugBuild)
        {
            Debug.Log(name + " harmed");
        }
        healthPoints -= harmDto.Harm;
        if (healthPoints <= 0f)
        {
            Kill(harmDto.DeathType);
        }
    }

    public virtual void OnVanish()
    {
    }

    /// <summary>
    /// Kill does not change healthPoints, so calling it directly leaves IsDead false. Unity defers
    /// Object.Destroy until the end of the frame, so the gameObject handed to GameController is
    /// still valid.
    /// </summary>
    public virtual void Kill(DeathType deathType)
    {
        if (vanishWhenDie)
        {
            Vanish();
        }
        GameController.getInstance().OnActorKilled(base.gameObject, deathType);
    }

    public bool IsDead()
    {
        return healthPoints <= 0f;
    }

    public void Vanish()
    {
        OnVanish();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void SetVanishWhenDie()
    {
        vanishWhenDie = true;
    }

    public override void Progress()
    {
        // This only refreshes _isInAir. The gravity acceleration itself is added in MoveCharacter.
        if (gravityEffected)
        {
            ApplyGravity();
        }
        MoveCharacter();
        // With actions disabled the actor still falls and keeps its Z pinned, but it plans no new
        // movement.
        if (actionsEnabled)
        {
            MakeActions();
            ApplyMove();
        }
        FreezPositionZ();
    }

    /// <summary>
    /// Applyies current actor move vectors. Overrided by children. Is called after MakeActions call.
    /// </summary>
    protected virtual void ApplyMove()
    {
    }

    protected virtual void MakeActions()
    {
    }

    /// <summary>
    /// Restores the Z position recorded in Init, which keeps the actor on its 2D plane after any
    /// sideways push from collisions.
    /// </summary>
    private void FreezPositionZ()
    {
        base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, _characterInitialPositionZ);
    }

    private void MoveCharacter()
    {
        if (gravityEffected)
        {
            // Example: with multiplier 1 and a deltaTime of 0.02, the Y speed drops by 0.6 each
            // frame.
            currentMoveVector.y -= GRAVITY * gravityMultiplier * Time.deltaTime;
        }
        _characterController.Move(currentMoveVector * Time.deltaTime);
        // Horizontal velocity is cleared after each move, so subclasses must set it again every
        // frame to keep moving.
        currentMoveVector.Set(0f, currentMoveVector.y, 0f);
        // A ceiling hit cancels only upward speed. A falling actor that touches something above
        // keeps falling.
        if ((_characterController.collisionFlags & CollisionFlags.Above) != CollisionFlags.None && currentMoveVector.y > 0f)
        {
            currentMoveVector.y = 0f;
        }
        if (_characterController.isGrounded)
        {
            currentMoveVector.y = 0f;
        }
    }

    private void ApplyGravity()
    {
        _isInAir = !_characterController.isGrounded;
    }

    protected void ApplyForce(Vector3 vec)
    {
        // Accumulates across calls. Nothing in this class resets resultMoveVector.
        resultMoveVector += vec;
    }

    protected void SendDisableStairsCollisionMessage()
    {
        // BroadcastMessage reaches the stairs container and every one of its children, passing
        // this actor's object as the argument.
        GameSingletons.GetStairsContainer().BroadcastMessage("StairsCollisionDisabled", base.gameObject);
    }

    protected void SendEnableStairsCollisionMessage()
    {
        GameSingletons.GetStairsContainer().BroadcastMessage("StairsCollisionEnabled", base.gameObject);
    }

    /// <summary>
    /// Reads the controller directly, unlike _isInAir, which is only refreshed at the start of
    /// Progress.
    /// </summary>
    public bool IsInAir()
    {
        return !_characterController.isGrounded;
    }

    public Vector3 Position
    {
        get
        {
            return base.transform.position;
        }
    }

    public Vector3 Direction
    {
        get
        {
            return base.transform.forward;
        }
    }
}
