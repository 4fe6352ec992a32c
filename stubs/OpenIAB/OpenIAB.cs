// Stands in for the OpenIAB plug-in's facade (OnePF.OpenIAB, Options, Purchase, OpenIAB_Android) and
// its store side. No payment can be made here: every purchase is answered as failed, unpaid. Answers go
// to the OpenIABEventManager by message, as the native store side sends them.
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class Options
	{
		public Dictionary<string, string> storeKeys = new Dictionary<string, string> ();
	}

	public class Purchase
	{
		public string Sku { get; private set; }

		internal Purchase (string sku)
		{
			Sku = sku;
		}
	}

	public class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class OpenIAB
	{
		static bool setUp;
		static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string> ();

		static OpenIAB ()
		{
			Host.Resetting += () => {
				setUp = false;
				storeSkus.Clear ();
			};
		}

		public static void mapSku (string sku, string storeName, string storeSku)
		{
			storeSkus[sku] = storeName + "/" + storeSku;
		}

		public static void init (Options options)
		{
			setUp = options.storeKeys.Count > 0;
			if (setUp)
				Answer ("OnBillingSupported", string.Empty);
			else
				Answer ("OnBillingNotSupported", "No store key");
		}

		public static void purchaseProduct (string sku)
		{
			string storeSku;
			if (!storeSkus.TryGetValue (sku, out storeSku))
				storeSku = sku;
			Debug.Log ("OpenIAB: purchase " + storeSku);
			Answer ("OnPurchaseFailed", setUp ? "Purchase of " + storeSku + " was not paid" : "Billing is not set up");
		}

		static void Answer (string method, string message)
		{
			OpenIABEventManager manager = (OpenIABEventManager)Object.FindObjectOfType (typeof(OpenIABEventManager));
			if (manager != null)
				manager.gameObject.SendMessage (method, message);
		}
	}
}
