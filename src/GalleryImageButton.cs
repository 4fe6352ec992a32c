/*
 * Holds one thumbnail's image id and lock state. Clicking an unlocked thumbnail asks an ancestor's
 * ShowFullImage to open imageId.
 */
using UnityEngine;

public class GalleryImageButton : MonoBehaviour 
{
	private bool isLocked;
	private int imageId;
	
	public void SetImage(int id, string spriteName, bool locked) 
	{			
		isLocked = locked;
		GetComponent<UISprite>().spriteName = spriteName;
		imageId = id;
	}
	
	void OnClick()
	{
		if (!isLocked)
		{
			SendMessageUpwards("ShowFullImage", imageId);
		}
	}
}
