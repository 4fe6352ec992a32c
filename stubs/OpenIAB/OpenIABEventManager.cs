// Stands in for the OpenIAB plug-in's OpenIABEventManager: the object the store side sends its answers
// to (by message, as UnitySendMessage does); each receiving method raises the matching static event.
// No payment can be made here, so no message raises purchaseSucceededEvent.
using System;
using OnePF;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<Purchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static OpenIABEventManager ()
	{
		Host.Resetting += () => {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
		};
	}

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);
	}

	void OnBillingSupported (string empty)
	{
		if (billingSupportedEvent != null)
			billingSupportedEvent ();
	}

	void OnBillingNotSupported (string error)
	{
		if (billingNotSupportedEvent != null)
			billingNotSupportedEvent (error);
	}

	void OnPurchaseFailed (string error)
	{
		if (purchaseFailedEvent != null)
			purchaseFailedEvent (error);
	}
}
