/*
 * Runs the main menu screens. Each To method that changes screens plays the blind tween forward
 * and stores its matching Action method in CurrentAction. When the tween calls OnBlindEnd, that
 * stored action switches panels and button visibility while the screen is covered, and the blind
 * is played back. CurrentAction must therefore be set before OnBlindEnd fires. Escape presses go
 * to the back button when it is shown, otherwise close a full gallery image, otherwise quit.
 */
using UnityEngine;

public class MenuController : MonoBehaviour 
{
	public GameObject storyPanel;
	public GameObject survivalPanel;
	public GameObject downPanel;
	public GameObject menuBackPanel;
	public GameObject menuButtonsPanel;
	public GameObject languageChoosePanel;
	public GameObject helpPanel;
	public GameObject galleryPanel;
	
	public UILabel topLabel;
	
	public ActionButton backButton;
	public ActionButton storyButton;
	public ActionButton survivalButton;
	public ActionButton scoreButton;
	public ActionButton helpButton;
	
	public ActionButton languageChoose;
	public ActionButton chooseRussian;
	public ActionButton chooseEnglish;
	
	public ActionButton achivmentsButton;
	public ActionButton galleryButton;
	
	public GameObject adRemoveButton;
	public GameObject galleryButtonEffect;
	
	public UITweener blindObject;
	public UISprite darkObject;
	public GameObject loadingPlaceholder;
	
	System.Action CurrentAction;
	
	void Awake()
	{
		backButton.Action = ToMainMenu;
		storyButton.Action = ToStory;
		survivalButton.Action = ToSurvival;
		scoreButton.Action = ToScore;
		helpButton.Action = ToHelp;
		
		languageChoose.Action = OnLanguageChoose;
		// Both language choice buttons only return to the main menu here.
		chooseRussian.Action = ToMainMenu; 
		chooseEnglish.Action = ToMainMenu; 
		
		galleryButton.Action = ToGallery;
		
		achivmentsButton.Action = ToAchivments;
		
		ApplicationController.GetInstance().GetMusicController().PlayMenuMusic();
		
		// Passing true lets the gallery button appear on the main menu once at least one trophy is
		// gained.
		RefreshGalleryButtonState(true);
	}
	
	void ToMainMenu()
	{
		blindObject.Play(true);
		// The panel change is deferred to OnBlindEnd so it happens while the blind covers the
		// screen.
		CurrentAction = ToMainMenuAction;
		
		GoogleAnalytics.instance.LogScreen("Player Go To Main Menu");
	}
	
	void ToMainMenuAction()
	{
		helpPanel.SetActive(false);
		darkObject.gameObject.SetActive(false);
		
		EnableMainButtonsPanel(true);
		survivalPanel.gameObject.SetActive(false);
		storyPanel.gameObject.SetActive(false);
		
		backButton.gameObject.SetActive(false);
		helpButton.gameObject.SetActive(true);
		// adRemoveButton may be absent, so every screen checks it before toggling it.
		if (adRemoveButton != null)
		{			
			adRemoveButton.gameObject.SetActive(true); 
		}
		
		languageChoosePanel.gameObject.SetActive(false);
		
		achivmentsButton.gameObject.SetActive(true);
		
		// The main menu is the only screen that passes true, so it is the only place the gallery
		// button can show.
		RefreshGalleryButtonState(true);
		galleryPanel.SetActive(false);
	}
	
	void ToStory()
	{
		blindObject.Play(true);
		CurrentAction = ToStoryAction;
		
		GoogleAnalytics.instance.LogScreen("Player Go To Story");
	}
	
	void ToStoryAction()
	{
		darkObject.gameObject.SetActive(true);
		
		EnableMainButtonsPanel(false);
		storyPanel.gameObject.SetActive(true);
		
		backButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(false);
		
		achivmentsButton.gameObject.SetActive(false);
		
		// Sub-screens pass false, which always hides the gallery button.
		RefreshGalleryButtonState(false);
		
		if (adRemoveButton != null)
		{
			adRemoveButton.gameObject.SetActive(false);
		}
	}
	
	void ToSurvival()
	{
		blindObject.Play(true);
		CurrentAction = ToSurvivalAction;
		
		GoogleAnalytics.instance.LogScreen("Player Go To Survival");
	}
	
	void ToSurvivalAction()
	{	
		darkObject.gameObject.SetActive(true);
		
		EnableMainButtonsPanel(false);
		survivalPanel.gameObject.SetActive(true);
		
		backButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(false);
		
		achivmentsButton.gameObject.SetActive(false);
		
		RefreshGalleryButtonState(false);
		
		if (adRemoveButton != null)
		{
			adRemoveButton.gameObject.SetActive(false);
		}
	}
	
	void ToHelp()
	{
		blindObject.Play(true);
		CurrentAction = ToHelpAction;
		
		GoogleAnalytics.instance.LogScreen("Player Go To Help");
	}
	
	void ToHelpAction()
	{
		helpPanel.SetActive(true);
		backButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(false);
		
		EnableMainButtonsPanel(false);
		darkObject.gameObject.SetActive(true);
		
		achivmentsButton.gameObject.SetActive(false);
		
		RefreshGalleryButtonState(false);
		
		if (adRemoveButton != null)
		{
			adRemoveButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Scores and achievements open external screens at once, without the blind transition.
	/// </summary>
	void ToScore()
	{
		GoogleAnalytics.instance.LogScreen("Player Go To Scores");
		ApplicationController.GetInstance().getSocialController().OpenLeaderboardScreen();
	}
	
	void ToAchivments()
	{
		Social.ShowAchievementsUI();
	}
	
	void ToGallery()
	{
		// Unlike the other screen changes, this one logs no analytics screen.
		blindObject.Play(true);
		CurrentAction = ToGalleryAction;
	}
	
	void ToGalleryAction()
	{		
		galleryPanel.SetActive(true);
		
		backButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(false);
		
		EnableMainButtonsPanel(false);
		darkObject.gameObject.SetActive(true);
		
		achivmentsButton.gameObject.SetActive(false);
		
		if (adRemoveButton != null)
		{
			adRemoveButton.gameObject.SetActive(false);
		}
		
		// Marks the gallery visited, so later main menu visits stop showing the highlight effect.
		if (!ApplicationController.GetInstance().IsGalleryVisited)
		{		
			ApplicationController.GetInstance().IsGalleryVisited = true;
		}
		RefreshGalleryButtonState(false);
	}
	
	void EnableMainButtonsPanel(bool enable)
	{
		menuButtonsPanel.SetActive(enable);
		downPanel.SetActive(enable);
		menuBackPanel.SetActive(enable); 
	}
	
	/// <summary>
	/// Runs the pending screen change behind the blind, then plays the blind back to reveal it.
	/// </summary>
	void OnBlindEnd()
	{
		CurrentAction();
		blindObject.Play(false);
	}
	
	void OnLanguageChoose()
	{
		blindObject.Play(true);
		CurrentAction = ToLanguageMenuAction;
		
		GoogleAnalytics.instance.LogScreen("Player Go To Language Choose");
	}
	
	void ToLanguageMenuAction()
	{
		darkObject.gameObject.SetActive(true);
		
		EnableMainButtonsPanel(false);
		languageChoosePanel.gameObject.SetActive(true);
		
		backButton.gameObject.SetActive(true);
		helpButton.gameObject.SetActive(false);
		
		achivmentsButton.gameObject.SetActive(false);
		
		RefreshGalleryButtonState(false);
		
		if (adRemoveButton != null)
		{
			adRemoveButton.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The gallery button shows only if preferableState is true and at least one trophy is gained.
	/// Its highlight effect stays on until the gallery is visited. Example: on the main menu with 2
	/// trophies and an unvisited gallery, both the button and the effect show. With 0 trophies, the
	/// button is hidden.
	/// </summary>
	void RefreshGalleryButtonState(bool preferableState)
	{	
		System.Collections.Generic.List<string> gained = ApplicationController.GetInstance().GetGainedTrophyList();
		if (gained.Count > 0 && preferableState)
		{
			galleryButton.gameObject.SetActive(true);
			
			if (ApplicationController.GetInstance().IsGalleryVisited)
			{
				galleryButtonEffect.SetActive(false);
			}
			else
			{
				galleryButtonEffect.SetActive(true);
			}
		}
		else
		{
			galleryButton.gameObject.SetActive(false);
		}
	}
	
	public void LoadLevel(int level)
	{
		// The placeholder is shown before the scene load by build index begins.
		loadingPlaceholder.SetActive(true);
		Application.LoadLevel(level);
	}
	
	void Update() 
	{
    	if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			// The back button is active on every blind-driven sub-screen, so Escape returns to the
			// main menu through the same transition.
			if (backButton.gameObject.activeSelf)
			{
				backButton.Action();
			}
			else if (galleryPanel.GetComponent<Gallery>().fullImage.gameObject.activeSelf)
			{
				galleryPanel.GetComponent<Gallery>().fullImage.HideImage();
			}
			else
			{
				Application.Quit();
			}
		}
	}
}
