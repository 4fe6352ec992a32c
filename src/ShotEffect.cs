/*
 * Plays the shot sprite animation together with muzzle smoke, either at once or after a delay
 * counted down in FixedUpdate.
 */
using UnityEngine;

public class ShotEffect : MonoBehaviour
{
	public float shotDistance = 2.0f;
	private SpriteAnimation _spriteShotAnimation;
	
    Ray _shotRay = new Ray();
    RaycastHit _hitInfo = new RaycastHit();

    float _ps_fastforward_time = 0.005f;

	void Start() 
	{
		_spriteShotAnimation = GetComponentInChildren<SpriteAnimation>();	
    }

	float waitTimer = 0;
	void FixedUpdate()
	{
		// Example: a delay of 0.05 with fixedDeltaTime 0.02 fires on the third fixed step.
		if (waitTimer > 0)
		{
			waitTimer -= Time.fixedDeltaTime;
			if (waitTimer <= 0)
			{
				animationPlay();
				waitTimer  = 0;
			}
		}
	}

	public void PlayAnimation()
	{
		PlayAnimation(0);
	}
	
	public void PlayAnimation(float delay)
	{
		// Only exactly zero plays at once. A negative delay is stored but never fires, because
		// FixedUpdate only counts down positive timers.
		if (delay == 0)
		{
			animationPlay();
		}
		else
		{
			waitTimer = delay;
		}
	}

	void animationPlay()
	{
		// Resetting first restarts the animation from its first frame even if it is still playing.
		_spriteShotAnimation.resetAnimation();	
		_spriteShotAnimation.PlayAnimation();
		EffectDispatcher.PlayShotSmoke(transform);
	}
}
