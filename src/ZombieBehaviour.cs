/*
 * Zombie enemy driven by a FollowerBrain. It plays a sound when it starts following, and its
 * attack harms the target only within TARGET_HARM_DISTANCE.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ZombieBehaviour : WalkerEnemyBehaviour {

    private const float TARGET_HARM_DISTANCE = 2.0f;
    public AudioClip targetAccessableReactionSound;

    public ZombieBehaviour()
    {
        Brain = new FollowerBrain();
    }

    /// <summary>
    /// Damages the target only if it is still within 2 units when the attack finishes; unlike the
    /// base method, it does not call Brain.OnAttacked.
    /// </summary>
    public new void OnAttackDone()
    {
        if (DistanceToTarget() <= TARGET_HARM_DISTANCE)
        {
            target.SendMessage("DoHarm", new HarmDTO(GameConstants.ZOMBIE_HARM, DeathType.ZombieMelee));
        }
    }

    public override void PlanFollowTarget()
    {
        base.PlanFollowTarget();
        audio.PlayOneShot(targetAccessableReactionSound);
    }
}
