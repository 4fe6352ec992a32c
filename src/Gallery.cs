/*
 * Builds a grid of thumbnail buttons from images, with a lock sprite for each image whose story
 * level trophy has not been gained, and opens a chosen image full screen. Buttons report clicks
 * through SendMessageUpwards to ShowFullImage, which records currentId for
 * SaveAndOpenCurrentImage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Gallery : MonoBehaviour 
{
	public Texture2D[] images;
	public GalleryImageButton galleryImagePrefab;
	public GalleryFullImage fullImage;
	
	private int currentId;
	
	/// <summary>
	/// Private, but reached by name through SendMessageUpwards from GalleryImageButton.
	/// </summary>
	private void ShowFullImage(int id)
	{
		fullImage.ShowImage(images[id]);
		currentId = id;
	}
	
	public void Init()
	{
		UIGrid grid = gameObject.GetComponentInChildren<UIGrid>();
		
		for (int i = 0; i < images.Length; i++)
		{
			GalleryImageButton btn = (GalleryImageButton)Instantiate(galleryImagePrefab);
			btn.transform.parent = grid.transform;
			btn.transform.localScale = galleryImagePrefab.transform.localScale;
			
			// Appends the index so each clone has a distinct name.
			btn.gameObject.name += i;
			
			bool locked = IsStoryLevelLocked(i);
			if (!locked)
			{
				// The thumbnail sprite name is looked up by the texture's name in
				// GALLERY_TEXTURE_MINI_SPRITE_MAP.
				btn.SetImage(i, GameTechConstants.GALLERY_TEXTURE_MINI_SPRITE_MAP[images[i].name], locked);	
			}
			else
			{
				btn.SetImage(i, "lock_image", locked);
			}

		}
		
		grid.repositionNow = true;
	}
	
	private bool IsStoryLevelLocked(int storyLevelIndex)
	{
		// Image i is checked against LEVEL_TROPHIES[i + 1]. For example, image 0 needs trophy
		// entry 1.
		return !(ApplicationController.GetInstance().GetGainedTrophyList().Contains(GameSocialConstants.LEVEL_TROPHIES[1 + storyLevelIndex]));
	}
	
	void Awake()
	{
		Init();	
	}
	
	public void SaveAndOpenCurrentImage()
	{
		Texture2D image = images[currentId];
		// A jar:file URL points into the assets folder of the application archive, which WWW can
		// read.
		string path = "jar:file://" + Application.dataPath + "!/assets/"+ image.name + ".png";
		StartCoroutine(SaveWWWToTemp(path, Application.temporaryCachePath + "/" + image.name + ".png"));
	}
	
	/// <summary>
	/// Waits for the read to finish, writes the bytes to the temporary cache path, then opens that
	/// file path through OpenURL.
	/// </summary>
	IEnumerator SaveWWWToTemp( string filename, string path )
	{
		WWW www = new WWW(filename);
		yield return www;
        File.WriteAllBytes( path, www.bytes );
		Application.OpenURL(path);
	}
}
