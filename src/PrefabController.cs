/*
 * Holds the prefabs that scripts create at run time (found by name as "PrefabController"). Each
 * Instantiate method makes a live copy of its prefab and returns the part the caller uses; the
 * caller places it.
 */
using UnityEngine;

/// <summary>
/// Each prefab field feeds one Instantiate method through Create, and the particle effects go
/// through CreatePs, which returns the clone's ParticleSystem; no clone is kept here, so its caller
/// owns it.
/// </summary>
public class PrefabController : MonoBehaviour
{
	public GameObject infoPanel;
	public GameObject fireball;
	public GameObject risingNumber;

	public GameObject bricksCrashPs;
	public GameObject fireBallCastPs;
	public GameObject shotSmokePs;
	public GameObject bloodSlimerPs;
	public GameObject meatDecayPs;
	public GameObject meatBloodPs;
	public GameObject bloodPs;
	public GameObject solidPs;
	public GameObject fireExplodePs;

	/// <summary>
	/// With no position given, the clone keeps the prefab's own position and rotation as a scene
	/// root, which is why callers place it.
	/// </summary>
	private GameObject Create(GameObject prefab)
	{
		return (GameObject)Instantiate(prefab);
	}

	private ParticleSystem CreatePs(GameObject prefab)
	{
		// GetComponent searches the clone's root only: a system on a child gives null, yet the
		// clone stays in the scene.
		return Create(prefab).GetComponent<ParticleSystem>();
	}

	public CharacterInfoPanel InstantiateInfoPanel()
	{
		return Create(infoPanel).GetComponent<CharacterInfoPanel>();
	}

	public GameObject InstantiateFireball()
	{
		return Create(fireball);
	}

	public GameObject InstantiateRisingNumber(int number)
	{
		GameObject numberObject = Create(risingNumber);
		// SendMessage runs at once, so the number is set before the caller sees the clone; Unity
		// logs an error if no script on it takes the message.
		numberObject.SendMessage(GameMessages.EFFECT_RISING_NUMBER_INIT_NUM, number);
		return numberObject;
	}

	public ParticleSystem InstantiateBricksCrashPs() { return CreatePs(bricksCrashPs); }
	public ParticleSystem InstantiateFireBallCastPs() { return CreatePs(fireBallCastPs); }
	public ParticleSystem InstantiateShotSmokePs() { return CreatePs(shotSmokePs); }
	public ParticleSystem InstantiateBloodSlimerPs() { return CreatePs(bloodSlimerPs); }
	public ParticleSystem InstantiateMeatDecayPs() { return CreatePs(meatDecayPs); }
	public ParticleSystem InstantiateMeatBloodPs() { return CreatePs(meatBloodPs); }
	public ParticleSystem InstantiateBloodPs() { return CreatePs(bloodPs); }
	public ParticleSystem InstantiateSolidPs() { return CreatePs(solidPs); }
	public ParticleSystem InstantiateFireExplodePs() { return CreatePs(fireExplodePs); }
}
