/*
 * Flies along its forward axis at 7 units per second. On any collision it sends ApplyShot with 3
 * damage, which the target may ignore, then plays an explosion and destroys itself.
 */
using UnityEngine;

public class FireballBehaviour : BaseEntityBehaviour 
{
    private const float FIREBALL_HARM = 3.0f;
    private const float FIREBALL_SPEED = 7.0f;

    public override void Progress()
    {
        transform.Translate(transform.forward * FIREBALL_SPEED * Time.deltaTime, Space.World);
    }

    public override void OnCollision(Collider collider)
    {
        collider.SendMessage("ApplyShot", new ShotDTO(collider.transform.position, collider.transform.forward, FIREBALL_HARM, DeathType.Fireball), SendMessageOptions.DontRequireReceiver);
        EffectDispatcher.PlayFireballExplode(gameObject.transform.position);
        Destroy(gameObject);
    }
}
