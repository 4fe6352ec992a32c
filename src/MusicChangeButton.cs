/*
 * Mirrors the music volume on a SwitchWithSign. It subscribes to the volume change event in Start,
 * applies the current volume at once, and shows the switch as on for any volume above zero.
 */
using UnityEngine;

public class MusicChangeButton : MonoBehaviour 
{
	SwitchWithSign btn;
	
	void Start()
	{
		btn = GetComponent<SwitchWithSign>();
		
		ApplicationController.GetInstance().MusicVolumeChangeEvent += new ApplicationController.OnMusicVolumeChange(OnMusicVolumeChanged);
		OnMusicVolumeChanged(ApplicationController.GetInstance().MusicVolume);
	}
	
	void OnDestroy()
	{
		// Unsubscribing stops the application controller from calling into this button after it is
		// destroyed.
		ApplicationController.GetInstance().MusicVolumeChangeEvent -= new ApplicationController.OnMusicVolumeChange(OnMusicVolumeChanged);
	}
	
	void OnMusicVolumeChanged(float volume)
	{
		btn.SwitchedOn = volume > 0;
	}
}
