/*
 * Shows an achievement notice: when the move finishes, the header and name fade in, and after
 * timer seconds every child color tween is played backwards to hide it.
 */
using UnityEngine;
using System.Collections;

public class AchivmentIndicator : MonoBehaviour 
{
	public UILabel achivmentName;
	public UISprite achivmentSprite;
	public UILabel header;
	private TweenColor[] colorTweens;
	
	public float timer = 3.0f;
	
	void Awake()
	{
		// Includes inactive children, so tweens on objects that are hidden at Awake are also
		// reversed in DelayedHide.
		colorTweens = gameObject.GetComponentsInChildren<TweenColor>(true);
	}

	void OnEnable() 
	{
	}
	
	void OnMoveFinish()
	{
		header.GetComponent<TweenColor>().Play(true);
		achivmentName.GetComponent<TweenColor>().Play(true);
		
		StartCoroutine( DelayedHide());
	}
	
	void Deactivate()
	{
		Destroy(gameObject);
	}
	
	IEnumerator DelayedHide()
	{
		yield return new WaitForSeconds(timer);
		
		for(int i = 0; i < colorTweens.Length;++i)
		{
			colorTweens[i].Play(false);
		}
	}
}
