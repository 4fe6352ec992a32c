/*
 * Turns a click into the option picked by the inspector type. Some types call game controller
 * actions: pause, resume, restart, home and next level. The others toggle the application's music
 * or sound volume.
 */
using UnityEngine;

public class GuiOptionsButton : MonoBehaviour 
{
	public enum ButtonType
	{
		Pause,
		Home,
		Resume,
		Restart,
		Sound,
		Music,
		NextLevel,
	}
	
	public GuiOptionsButton.ButtonType type;
	
	void OnClick()
	{
		switch (type)
		{
		     case ButtonType.Home: 
			    GameController.getInstance().GoHome();
			    break;
		     case ButtonType.Music:
			    // Any volume above zero becomes 0 and zero becomes 1, so the button works as a
			    // mute toggle. For example, 0.4 goes to 0, then back to 1.
			    ApplicationController.GetInstance().MusicVolume =  ApplicationController.GetInstance().MusicVolume > 0 ? 0.0f : 1.0f;
			    break;
		    
		     case ButtonType.Pause:
			    GameController.getInstance().PlayerPause();
			    break;
		
		     case ButtonType.Restart:
			    GameController.getInstance().RestartCurrentLevel();
			    break;
		
		      case ButtonType.Resume:
			    GameController.getInstance().PlayerResume();
			    break;
		     case ButtonType.Sound:
			    ApplicationController.GetInstance().SoundsVolume =  ApplicationController.GetInstance().SoundsVolume > 0 ? 0.0f : 1.0f;
			    break;
				
				case ButtonType.NextLevel:
					GameController.getInstance().NextLevel();
					break;
		}
	}
}
