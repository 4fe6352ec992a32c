/*
 * Drives a named CustomInput axis while pressed: onValue on press and offValue on release.
 */
using UnityEngine;

public class GuiControlButton : MonoBehaviour 
{
	public string axis;
	public float offValue = 0.0f;
	public float onValue = 1.0f;
		
	void OnPress(bool isDown)
	{
		CustomInput.SetAxis(axis, isDown ? onValue : offValue);
	}
}
