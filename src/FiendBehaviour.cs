/*
 * Drives a fireball-casting enemy with ShooterBrain. Attack starts the cast effect at castSpawn,
 * and OnAttackDone spawns the fireball 1 unit ahead and 0.35 units down from the body, facing the
 * way the fiend faces. castSpawn must be assigned, because both Attack and Kill use it.
 */
using UnityEngine;

public class FiendBehaviour : WalkerEnemyBehaviour
{
    private const float FIREBALL_CREATOR_DISTANCE = 1f;
    private const float FIREBALL_CAST_Y_OFFSET = -0.35f;
    public AudioClip fireballCastSound;
    public GameObject castSpawn;
    private Vector3 offsetVector = new Vector3(0f, FIREBALL_CAST_Y_OFFSET, 0f);

    public FiendBehaviour()
    {
        Brain = new ShooterBrain();
    }

    public override void Kill(DeathType deathType)
    {
        base.Kill(deathType);
        castSpawn.SetActive(false);
    }

    private void CastFireball()
    {
        GameObject fireball = GameSingletons.GetPrefabController().InstantiateFireball();
        fireball.transform.position = Position + offsetVector + Direction * FIREBALL_CREATOR_DISTANCE;
        fireball.transform.forward = Direction;
        base.audio.PlayOneShot(fireballCastSound);
    }

    public override void Attack()
    {
        base.Attack();
        EffectDispatcher.PlayFireBallCast(castSpawn.transform);
    }

    public override void OnAttackDone()
    {
        base.OnAttackDone();
        CastFireball();
    }
}
