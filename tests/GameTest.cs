// Each test starts from a fresh engine with the example's scenes and the menu loaded, as the player starts the game.
using System;
using System.IO;
using System.Reflection;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter Log = new StringWriter();

	protected GameTest()
	{
		Host.Out = Log;
		Host.ThrowOnError = true;
		CustomInput.Reset();
		Launch(null);
	}

	// a new launch of the game, with what setup leaves (saved prefs, the system language)
	protected void Launch(Action setup)
	{
		Host.Reset();
		if (setup != null)
			setup();
		Scenes.RegisterAll();
		Host.LoadLevel(0);
		Host.Frame();
	}

	// runs host commands, one a line, as typed into the example
	protected void Run(params string[] lines)
	{
		foreach (string line in lines)
			Commands.Execute(line, Log);
	}

	protected string Screen()
	{
		StringWriter screen = new StringWriter();
		Commands.Execute("screen", screen);
		return screen.ToString();
	}

	// the store's answer to a paid purchase, which the billing stand-in never gives: raised by the tests alone
	protected static void PaidPurchase(string sku)
	{
		BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		Purchase purchase = (Purchase)Activator.CreateInstance(typeof(Purchase), hidden, null, new object[] { sku }, null);
		((Action<Purchase>)typeof(OpenIABEventManager).GetField("purchaseSucceededEvent", hidden).GetValue(null))(purchase);
	}

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
