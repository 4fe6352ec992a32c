/*
 * Offers the ad removal purchase and removes its own object once ads are removed. It checks in
 * Start and again whenever the ad-removed state changes.
 */
using UnityEngine;

public class RemoveAdButton : MonoBehaviour 
{
	void Start()
	{
		ApplicationController.GetInstance().AdRemovedChangeEvent += new ApplicationController.OnAdRemovedChange(OnAdRemovedChanged);
		UpdateButtonState();
	}
	
	void OnDestroy()
	{
		ApplicationController.GetInstance().AdRemovedChangeEvent -= new ApplicationController.OnAdRemovedChange(OnAdRemovedChanged);
	}
	
	void OnAdRemovedChanged(bool state)
	{
		// The state argument is not used. UpdateButtonState reads IsAdRemoved again.
		UpdateButtonState();
	}
	
	void OnClick()
	{
	    InAppPurchaseController.PurchaseSKU();
	}
	
	void UpdateButtonState()
	{
		Debug.Log("UpdateButtonState state:" + ApplicationController.instance.IsAdRemoved);
		if (ApplicationController.instance.IsAdRemoved)
		{
			Destroy(gameObject);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
}
