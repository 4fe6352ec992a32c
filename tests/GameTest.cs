// Each test starts from a fresh engine with the example's scenes and the menu loaded, as the player starts the game.
using System;
using System.IO;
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

	protected static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
