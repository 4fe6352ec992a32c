/*
 * Drives a bear enemy with RestlessJumperBrain, sorting the distance to its target into bands:
 * Near within 3 units when the bounds touch, FirstRadius within 4.5, SecondRadius within 8, and
 * otherwise the base classification. While airborne it repeats the previous state, so the brain is
 * not told to replan in mid-jump. An attack animation kills the target outright, and starting to
 * follow or jump plays a reaction sound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
public class BearBehaviour : WalkerEnemyBehaviour
{
    private const float JUMP_TO_DISTANCE = 8f;
    private const float RUN_TO_DISTANCE = 4.5f;
    private const float DEATH_DISTANCE = 3f;
    private const float PIRATE_VERSION_HEALTH = 5f;
    public AudioClip targetAccessableReactionSound;

    public BearBehaviour()
    {
        Brain = new RestlessJumperBrain();
    }

    protected override GameObject getHead()
    {
        // Transform.Find returns null for a missing path, so a model without this bone path throws
        // here. The head and the look part are the same object.
        return base.transform.Find("body/bones/spine_root/head_container/head").gameObject;
    }

    protected override GameObject getLookRollingPart()
    {
        return base.transform.Find("body/bones/spine_root/head_container/head").gameObject;
    }

    protected override Dictionary<string, string> GetAnimationTransitionMap()
    {
        Dictionary<string, string> animationTransitionMap = base.GetAnimationTransitionMap();
        animationTransitionMap["toFollow"] = "base.run";
        return animationTransitionMap;
    }

    /// <summary>
    /// Tests whether the two collider boxes overlap on X and Y, allowing a gap of up to 0.1.
    /// Example: X centers 1.2 apart with extents 0.5 and 0.6 gives 1.2 − 0.1 = 1.1 ≤ 1.1, which
    /// counts as touching.
    /// </summary>
    private bool BoundCheck()
    {
        return Math.Abs(target.collider.bounds.center.x - base.gameObject.collider.bounds.center.x) - 0.1f <= target.collider.bounds.extents.x + base.gameObject.collider.bounds.extents.x && Math.Abs(target.collider.bounds.center.y - base.gameObject.collider.bounds.center.y) - 0.1f <= target.collider.bounds.extents.y + base.gameObject.collider.bounds.extents.y;
    }

    protected override TargetState GetTargetState()
    {
        float distance = Vector3.Distance(target.transform.position, base.gameObject.transform.position);
        // Near is checked before the airborne test, so the bear can reach its target in the middle
        // of a jump.
        if (distance <= DEATH_DISTANCE && BoundCheck())
        {
            return TargetState.Near;
        }
        if (IsInAir())
        {
            return oldTargetState;
        }
        if (distance <= RUN_TO_DISTANCE)
        {
            return TargetState.FirstRadius;
        }
        // Example: at a distance of 6 the result is SecondRadius, and RestlessJumperBrain answers
        // by jumping toward the target.
        if (distance <= JUMP_TO_DISTANCE)
        {
            return TargetState.SecondRadius;
        }
        return base.GetTargetState();
    }

    public override void Kill(DeathType deathType)
    {
        base.Kill(deathType);
        // Keeps the component running after death, so Progress still applies gravity, while
        // actionsEnabled=false stops MakeActions and ApplyMove.
        base.enabled = true;
        actionsEnabled = false;
        SetLayerRecursively(GameTechConstants.DEAD_ENEMY_PHYS_LAYER);
    }

    protected override void DoAnimationAction(string animationTransition)
    {
        if (animationTransition == "toAttack")
        {
            // Kills the target directly with the BearMelee death type instead of going through
            // DoHarm. Targets without a Kill method ignore the message.
            target.SendMessage("Kill", DeathType.BearMelee, SendMessageOptions.DontRequireReceiver);
        }
        else if (animationTransition != "toHarm")
        {
            base.DoAnimationAction(animationTransition);
        }
    }

    public override void PlanFollowTarget()
    {
        base.PlanFollowTarget();
        base.audio.PlayOneShot(targetAccessableReactionSound);
    }

    public override void Jump()
    {
        base.Jump();
        base.audio.PlayOneShot(targetAccessableReactionSound);
    }
}
