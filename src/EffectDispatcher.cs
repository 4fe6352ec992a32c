/*
 * Static helpers that get particle effect instances from the prefab controller in GameSingletons,
 * place them at a point or under a transform, and start them. Most methods follow the same steps:
 * obtain an instance, position it, switch its GameObject off and on, then call Play.
 * PlayRisingNumber differs: it only positions a number object built by the controller.
 */
using UnityEngine;

public class EffectDispatcher {
	public static void PlayBricksCrash(Transform transform)
	{
		ParticleSystem ps = GameSingletons.GetPrefabController().InstantiateBricksCrashPs();
		// Placed 2 units further along z than the given transform.
		ps.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z+2.0f);
		// Cycling the active state gives the object's components an OnDisable and OnEnable before
		// Play is called.
		ps.gameObject.SetActive(false);
		ps.gameObject.SetActive(true);
		ps.Play();
	}
	
	public static void PlayFireBallCast(Transform transform)
	{
		ParticleSystem ps = GameSingletons.GetPrefabController().InstantiateFireBallCastPs();
		// Parenting with a zero local position makes the effect follow the caster's transform.
		ps.transform.parent = transform;
		ps.transform.localPosition = Vector3.zero;
		ps.gameObject.SetActive(false);
		ps.gameObject.SetActive(true);
		ps.Play();
	}
	
	public static void PlayShotSmoke(Transform transform)
	{
		ParticleSystem ps = GameSingletons.GetPrefabController().InstantiateShotSmokePs();
		// Attached to the shooting transform, so the smoke starts at the muzzle and moves with it.
		ps.transform.parent = transform;
		ps.transform.localPosition = Vector3.zero;
		ps.gameObject.SetActive(false);
		ps.gameObject.SetActive(true);
		ps.Play();
	}
	
	public static void PlayBloodSlimer(Vector3 pt)
	{
		ParticleSystem bloodSplash =  GameSingletons.GetPrefabController().InstantiateBloodSlimerPs();
		bloodSplash.transform.position = pt;
		bloodSplash.gameObject.SetActive(false);
		bloodSplash.gameObject.SetActive(true);
		bloodSplash.Play();
	}
	
	public static void PlayMeatDecay(Vector3 pt)
	{
		ParticleSystem meatDecay = GameSingletons.GetPrefabController().InstantiateMeatDecayPs();
		meatDecay.transform.position = pt;
		meatDecay.gameObject.SetActive(false);
		meatDecay.gameObject.SetActive(true);
		meatDecay.Play();
	}
	
	public static void PlayBloodMeat(Vector3 pt, Vector3 normal)
	{
		ParticleSystem bloodSplash =  GameSingletons.GetPrefabController().InstantiateMeatBloodPs();
		bloodSplash.transform.position = pt;
		bloodSplash.gameObject.SetActive(false);
		bloodSplash.gameObject.SetActive(true);
		bloodSplash.Play();
	}
	
	public static void PlayBloodSpray(Vector3 pt, Vector3 normal) 
	{
		ParticleSystem bloodSplash =  GameSingletons.GetPrefabController().InstantiateBloodPs();
		bloodSplash.transform.position = pt;
		bloodSplash.gameObject.SetActive(false);
		bloodSplash.gameObject.SetActive(true);
		bloodSplash.Play();
	}
	
	public static void PlaySolidSpray(Vector3 pt, Vector3 normal) 
	{
		ParticleSystem solidSplash =  GameSingletons.GetPrefabController().InstantiateSolidPs();
		solidSplash.transform.position = pt;
		solidSplash.gameObject.SetActive(false);
		solidSplash.gameObject.SetActive(true);
		// Only this method orients its effect. LookRotation points the system's forward axis along
		// the surface normal.
		solidSplash.transform.rotation = Quaternion.LookRotation(normal);
		solidSplash.Play();
	}
	
	public static void PlayFireballExplode(Vector3 pt) 
	{
		ParticleSystem fireAnimation =  GameSingletons.GetPrefabController().InstantiateFireExplodePs();
		fireAnimation.transform.position = pt;
		fireAnimation.gameObject.SetActive(false);
		fireAnimation.gameObject.SetActive(true);
		fireAnimation.Play();
	}
	
	public static void PlayRisingNumber(Vector3 fromPos, int number)
	{
		// The controller builds the sprite for the given number. Here only its starting position
		// is set.
		GameObject numberSprite = GameSingletons.GetPrefabController().InstantiateRisingNumber(number);
		numberSprite.transform.position = fromPos;
	}
}
