/*
 * In-app billing over OpenIAB. Init subscribes to the billing events, maps the one SKU (ad removal)
 * for Google Play and starts OpenIAB with the store key; PurchaseSKU buys it. A successful purchase
 * of that SKU removes the ads; a failed one only logs.
 */
using UnityEngine;
using OnePF;

public class InAppPurchaseController
{
	public const string SKU_REMOVE_ADS = "remove_ads";

	public static void Init ()
	{
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;

		OpenIAB.mapSku (SKU_REMOVE_ADS, OpenIAB_Android.STORE_GOOGLE, SKU_REMOVE_ADS);

		Options options = new Options ();
		options.storeKeys.Add (OpenIAB_Android.STORE_GOOGLE, GameTechConstants.APPLICATION_PUBLIC_KEY_GP);
		OpenIAB.init (options);
	}

	public static void PurchaseSKU ()
	{
		OpenIAB.purchaseProduct (SKU_REMOVE_ADS);
	}

	static void OnBillingSupported ()
	{
		Debug.Log ("Billing supported");
	}

	static void OnBillingNotSupported (string error)
	{
		Debug.Log ("Billing not supported: " + error);
	}

	static void OnPurchaseSucceeded (Purchase purchase)
	{
		Debug.Log ("Purchase succeeded: " + purchase.Sku);
		if (purchase.Sku == SKU_REMOVE_ADS) {
			ApplicationController.instance.IsAdRemoved = true;
		}
	}

	static void OnPurchaseFailed (string error)
	{
		Debug.Log ("Purchase failed: " + error);
	}
}
