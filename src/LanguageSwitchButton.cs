/*
 * On click, sets the application's current language to the string given in the inspector.
 */
using UnityEngine;

public class LanguageSwitchButton : MonoBehaviour 
{
	public string language;
	
	void OnClick()
	{
		ApplicationController.GetInstance().CurrentLanguage = language;
	}
}
