/*
 * Quits the application when its object is clicked.
 */
using UnityEngine;

public class AppExit : MonoBehaviour 
{
	void OnClick() 
	{
    	Application.Quit();
    }
}
