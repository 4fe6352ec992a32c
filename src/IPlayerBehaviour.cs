/*
 * Declares the shared enums and the enemy interfaces. IBrain receives event callbacks for an
 * enemy, and IEnemyBehaviour exposes the enemy's position, limits and planned moves; each holds a
 * reference to the other.
 */
using UnityEngine;


/// <summary>
/// Used as keys of GameTechConstants.DEATH_DICTIONARY, from which the death menus pick a sprite.
/// </summary>
public enum DeathType {
    ZombieMelee,
    Fireball,
    BearMelee,
    Slimer,
    Lava,
    Spikes,
    RifleShot
}

public interface IBrain {
    IEnemyBehaviour Enemy { get; set; }

    void OnEnemyInit();
    void OnTargetStateChange(TargetState state);
    void OnPointReached();
    void OnWaitingEnded();
    void OnStuck();
    void OnLand();
    void OnAttacked();
}

public interface IPhysObject {
    Vector3 Position { get; }
    Vector3 Direction { get; }
}

public interface IEnemyBehaviour : IPhysObject {
    IBrain Brain { get; set; }
    Vector2 LeftUpLimit { get; }
    Vector2 RightBottomLimit { get; }
    Vector3 TargetPosition { get; }

    void PlanFollowTarget();
    void PlanMoveToPoint(Vector2 point);
    void PlanWait(float time);
    void PlanMoveRight();
    void PlanMoveLeft();
    void PlanJumpRight();
    void PlanJumpLeft();
    void TurnToTarget();
    void Attack();
}

/// <summary>
/// The jump methods are redeclared with new, so calls through this interface can bind to different
/// implementations than calls through IEnemyBehaviour.
/// </summary>
public interface IEnemySlimerBehaviour : IEnemyBehaviour, IPhysObject {
    new void PlanJumpLeft();
    new void PlanJumpRight();
}

public enum TargetState {
    Visible,
    Accessable,
    Inaccessable,
    Near,
    FirstRadius,
    SecondRadius
}
public enum GameType {
    Story,
    Survival
}
