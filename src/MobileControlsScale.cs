/*
 * Scales the control panels once, in Awake, so they keep about the physical width they would have
 * on a reference screen 3.49 inches wide at 326 dpi.
 */
using UnityEngine;

public class MobileControlsScale : MonoBehaviour 
{
	private const int DEFAULT_DPI 						= 326;
	private const float DEFAULT_INCH_WIDTH 				= 3.49f;
	private const float BIG_SCREEN_THRESH 				= 6.0f;
	private const float BIG_SCREEN_SIZE_MULT 			= 1.4f;
	
	public Transform[] panels;
	
	void Awake()
	{
		// Screen.dpi reports 0 when unknown, so the reference 326 is assumed.
		float dpi = Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi;
		float realInchWidth = Screen.width / dpi;
		
		// Example: 1080 px at 432 dpi is 2.5 inches, giving 3.49 / 2.5 ≈ 1.40. Screens 6 inches or
		// wider are multiplied by a further 1.4.
		float scale = DEFAULT_INCH_WIDTH / realInchWidth;
        
		scale = realInchWidth >= BIG_SCREEN_THRESH ? scale * BIG_SCREEN_SIZE_MULT : scale;
		
		for (int i = 0; i < panels.Length; ++i)
		{
			panels[i].localScale *= scale;
		}
	}
}
