/*
 * Shows a texture full screen. On both show and hide it flips every object in hideObjects to the
 * opposite active state, so a show followed by a hide restores them.
 */
using UnityEngine;

public class GalleryFullImage : MonoBehaviour 
{
	public UITexture imageComponent;
	
	public GameObject[] hideObjects;
	
	void SwitchBackObjects()
	{
		for (int i = 0; i < hideObjects.Length; ++i)
		{
			hideObjects[i].SetActive(!hideObjects[i].activeSelf);
		}
	}
	
	public void ShowImage(Texture image)
	{
		imageComponent.mainTexture = image;
		
		SwitchBackObjects();
		gameObject.SetActive(true);
	}

	public void HideImage()
	{
		OnHide();	
	}
	
	public void OnHide()
	{
		// Deactivated before flipping back, which mirrors the order in ShowImage.
		gameObject.SetActive(false);
		
		SwitchBackObjects();
	}
}
