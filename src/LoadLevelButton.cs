/*
 * A level chooser entry. It shows a lock or the level image depending on whether the level is
 * open. For open levels that are not available, it swaps the title to the level_unknown key. A
 * click on a clickable button loads an open, available level through MenuController. A
 * non-clickable button is instead centered by its parent's UICenterOnLevelButton.
 */
using UnityEngine;

public class LoadLevelButton : MonoBehaviour 
{
	public int levelIndex;
	public bool clickable;
	
	public GameObject lockIcon;
	public GameObject levelImage;
	public UILabel levelTitle;
	
	public MenuController menuController;
	
	/// <summary>
	/// Keeps the title key that HideLevelTitle replaced, so ShowLevelTitle can restore it.
	/// </summary>
	string realTitleId = "level_unknown";

	void Start() 
	{
		RefreshButtonState();
	}
	
	void RefreshButtonState()
	{
		if (ApplicationController.GetInstance().IsLevelOpen(levelIndex))  
		{
			lockIcon.SetActive(false);
			levelImage.SetActive(true);
			
			if (IsLevelAvailable())
			{
				ShowLevelTitle();	
			}  
			else
			{
				HideLevelTitle();
			}
		} 
		else 
		{
			lockIcon.SetActive(true);
			levelImage.SetActive(false);
			HideLevelTitle();
		}		
	}	
	
	void HideLevelTitle()
	{
		UILocalize locilizer = levelTitle.GetComponent<UILocalize>();
		// This guard stops a repeated hide from overwriting the saved key with level_unknown.
		if (locilizer.key != "level_unknown")
		{
			realTitleId = locilizer.key;
			locilizer.key = "level_unknown";
			locilizer.Localize();	
		}
	}
	
	void ShowLevelTitle()
	{
		UILocalize locilizer = levelTitle.GetComponent<UILocalize>();
		// If nothing was hidden before, the label keeps its own key.
		if (realTitleId != "level_unknown")
		{
			locilizer.key = realTitleId;
			locilizer.Localize();
		}
	}
	
	void OnClick() 
	{
		if (clickable)
		{
			if (ApplicationController.GetInstance().IsLevelOpen(levelIndex)) 
			{
				GoogleAnalytics.instance.LogScreen("Player Go To Level Index "+ levelIndex);
				LoadLevelIfAvailable();
			}
		}
		else
		{
			CenterButton();
		}
	}
	
	void CenterButton()
	{
		transform.parent.gameObject.GetComponent<UICenterOnLevelButton>().Recenter(gameObject);
	}
	
	void LoadLevelIfAvailable()
	{
		if (IsLevelAvailable())
		{
			menuController.LoadLevel(levelIndex);
		}
	}
	
	bool IsLevelAvailable() 
	{
		// Available when the index is at most LAST_AVAILABLE_STORY_LEVEL_INDEX or above
		// LAST_STORY_LEVEL_INDEX. Story levels between the two show an unknown title and are never
		// loaded.
		return levelIndex <= GameTechConstants.LAST_AVAILABLE_STORY_LEVEL_INDEX || levelIndex > GameTechConstants.LAST_STORY_LEVEL_INDEX;
	}
}
