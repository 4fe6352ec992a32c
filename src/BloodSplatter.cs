/*
 * Shows a blood decal that grows and then fades. Start keeps one randomly chosen splatter
 * projector and destroys the rest. Update then steps a state machine that raises the projector's
 * far clip plane to farClip, lowers it back to zero, and finally destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BloodSplatter : MonoBehaviour 
{
	private IList<Projector> projectors = new List<Projector>();
	public GameObject[] splatters;
	public float size = 1.0f;
	public float farClip = 1.0f;
	public float appearingSpeed = 1.0f;
	public float disappearingSpeed = 1.0f;
	
	/// <summary>
	/// Start moves the object onto this fixed depth wherever it was spawned.
	/// </summary>
	private const float POSITION_Z = 9.821409f;
	
	private float currentFarClip;
	
	private enum BloodSplatterState
	{
		OnStart,
		Appearing,
		Disappearing,
		Death
	}
	private BloodSplatterState _bstate;
	
	void Start() 
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, POSITION_Z);
		
		// random choose one sprite
		int rndNum = Random.Range(0, splatters.Length);
		
		// Every splatter except the chosen index is destroyed, so projectors holds one entry. If
		// splatters is empty, it holds none.
		for(int i = 0; i < splatters.Length; ++i) {
			if(i == rndNum) {
				projectors.Add(splatters[i].GetComponent<Projector>());
			} else {
				Destroy(splatters[i]);
			}
		}
		
		// A far clip of zero projects nothing, so the decal is invisible until growth begins.
		SetFarClip(0);
		_bstate = BloodSplatterState.Appearing;
	}
	
	void PlayApperingAnimation() {
		// Example: with appearingSpeed 2 and farClip 1, the full size is reached after about 0.5
		// seconds, and the state switches to fading.
		currentFarClip += appearingSpeed * Time.deltaTime;
		
		if(currentFarClip >= farClip) {
			currentFarClip = farClip;
			
			_bstate = BloodSplatterState.Disappearing;
		}
		
		SetFarClip(currentFarClip);
	}
	void PlayDisapperingAnimation() {
		currentFarClip -= disappearingSpeed * Time.deltaTime;
		
		// Clamped at zero before the Death state, which destroys the object on the next Update.
		if(currentFarClip <= 0) {
			currentFarClip = 0;
			
			_bstate = BloodSplatterState.Death;
		}
		
		SetFarClip(currentFarClip);
	}
	void SetFarClip(float fc) {
		for(int i = 0; i < projectors.Count; ++i) {
			projectors[i].farClipPlane = fc;
		}
	}
	
	void Update() 
	{
		switch(_bstate) {
			case BloodSplatterState.Appearing:
				PlayApperingAnimation();
				break;
				
			case BloodSplatterState.Disappearing:
				PlayDisapperingAnimation();
				break;
				
			case BloodSplatterState.Death:
				Destroy(gameObject);
				break;
		}
	}
}
