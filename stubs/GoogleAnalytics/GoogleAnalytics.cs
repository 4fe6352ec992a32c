// Stands in for the Google Analytics plug-in's GoogleAnalytics component: it keeps each hit (screen,
// event, time event, timing) in Hits and prints it as "Analytics: ...". Hits and instance last until
// Host.Reset.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	public static GoogleAnalytics instance;
	public static List<string> Hits = new List<string> ();

	public string propertyID;
	public string appName;
	public string appVersion;
	public string bundleId;

	static GoogleAnalytics ()
	{
		Host.Resetting += () => {
			instance = null;
			Hits.Clear ();
		};
	}

	void Awake ()
	{
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void InitTemplates ()
	{
		Debug.Log ("Analytics: tracking " + propertyID + " for " + appName + " " + appVersion + " (" + bundleId + ")");
	}

	public void LogScreen (string title)
	{
		Hit ("screen " + title);
	}

	public void LogEvent (string category, string action)
	{
		Hit ("event " + category + ": " + action);
	}

	public void LogTimeEvent (string name, TimeSpan time)
	{
		Hit ("time " + name + " " + ((long)time.TotalMilliseconds).ToString (CultureInfo.InvariantCulture) + " ms");
	}

	public void LogTiming (string category, string name, float value)
	{
		Hit ("timing " + category + ": " + name + " " + value.ToString (CultureInfo.InvariantCulture));
	}

	static void Hit (string line)
	{
		Hits.Add (line);
		Debug.Log ("Analytics: " + line);
	}
}
