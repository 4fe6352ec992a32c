/*
 * Mirrors the sound volume on a SwitchWithSign. It subscribes to the volume change event in Start,
 * applies the current volume at once, and shows the switch as on for any volume above zero.
 */
using UnityEngine;

public class SoundsChangeButton : MonoBehaviour 
{
	SwitchWithSign btn;
	
	void Start()
	{
		btn = GetComponent<SwitchWithSign>();
		
		ApplicationController.GetInstance().SoundVolumeChangeEvent +=new ApplicationController.OnSoundVolumeChange(OnSoundsVolumeChanged);
		OnSoundsVolumeChanged(ApplicationController.GetInstance().SoundsVolume);
	}
	
	void OnDestroy()
	{
		// Unsubscribing stops the application controller from calling into this button after it is
		// destroyed.
		ApplicationController.GetInstance().SoundVolumeChangeEvent -= new ApplicationController.OnSoundVolumeChange(OnSoundsVolumeChanged);
	}
	
	void OnSoundsVolumeChanged(float volume)
	{
		btn.SwitchedOn = volume > 0;
	}
}
