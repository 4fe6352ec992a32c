/*
 * Forwards a click to whatever delegate another script assigned to Action.
 */
using UnityEngine;

public class ActionButton : MonoBehaviour 
{
	public System.Action Action;
	
	void OnClick()
	{
		Action();
	}
}
