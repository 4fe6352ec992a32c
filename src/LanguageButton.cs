/*
 * Keeps a flag sprite in step with the current language. It subscribes to the application's
 * language change event in Start and applies the current language at once.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour 
{
	public UISprite languageSprite;
	
	void Start()
	{
		ApplicationController.GetInstance().LanguageChangeEvent += new ApplicationController.OnLanguageChange(OnLanguageChanged);
		OnLanguageChanged(ApplicationController.GetInstance().CurrentLanguage);
	}
	
	void OnDestroy()
	{
		// Removing a new delegate for the same method detaches the one added in Start, because
		// delegate equality compares target and method.
		ApplicationController.GetInstance().LanguageChangeEvent -= new ApplicationController.OnLanguageChange(OnLanguageChanged);
	}
	
	void OnLanguageChanged(string language)
	{
		// Languages other than Russian and English leave the sprite unchanged.
		if (language.Equals("Russian"))
		{
			languageSprite.spriteName = "rus";
		}
		else if (language.Equals("English"))
		{
			languageSprite.spriteName = "eng";
		}
	}
}
