// Stands in for Unity's Time, Input, PlayerPrefs (in memory), Debug, Application, Screen, SystemInfo, Random, attributes and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : Engine.frameDelta * timeScale; } }
		/// <summary>
		/// Read-only here, whereas Unity lets scripts set fixedDeltaTime.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FixedStep; } }
		public static float time { get { return (float)(Engine.inFixedStep ? Engine.fixedTime : Engine.time); } }
		public static float timeScale { get; set; } = 1f;
		// unscaled: 1/60 s per frame
		public static float realtimeSinceStartup { get { return (float)(Engine.frameCount * (double)Engine.frameDelta); } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
	}

	// Keys are pressed and released by the host between frames; a key that went down is "down" for the next frame only.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static readonly List<KeyValuePair<KeyCode, bool>> pending = new List<KeyValuePair<KeyCode, bool>>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// the arrow keys, without smoothing
		public static float GetAxisRaw(string axisName)
		{
			// Unity's default Horizontal and Vertical axes also answer to A/D, W/S and joysticks;
			// this stub ignores those.
			if (axisName == "Horizontal")
				return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
			if (axisName == "Vertical")
				return (GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) ? 1f : 0f);
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		// applies the host's presses and releases at the start of a frame; a release of a key that went
		// down in this same frame waits for the next one
		internal static void BeginFrame()
		{
			down.Clear();
			List<KeyValuePair<KeyCode, bool>> events = new List<KeyValuePair<KeyCode, bool>>(pending);
			pending.Clear();
			foreach (KeyValuePair<KeyCode, bool> e in events) {
				if (e.Value) {
					if (held.Add(e.Key))
						down.Add(e.Key);
				} else if (down.Contains(e.Key))
					pending.Add(e);
				else
					held.Remove(e.Key);
			}
		}

		internal static void Clear()
		{
			held.Clear();
			down.Clear();
			pending.Clear();
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		// a value stored under another type reads as the default, as in Unity
		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	// Every line goes to Host.Out; errors and exceptions are counted in Host.Errors.
	public static class Debug
	{
		/// <summary>
		/// Fixed to true; Unity gives true only in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			Host.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Host.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Host.Errors++;
			Host.Out.WriteLine("Error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Host.Errors++;
			Host.Out.WriteLine("Exception: " + exception);
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static SystemLanguage systemLanguage { get { return Host.SystemLanguage; } }
		public static string dataPath { get { return Host.DataPath; } }

		public static string temporaryCachePath
		{
			get {
				Directory.CreateDirectory(Host.CachePath);
				return Host.CachePath;
			}
		}

		// loads the scene at the end of the frame
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
			Debug.Log("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			// Only logs the address, where Unity would open it in the system's browser.
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static float dpi { get { return Host.screenDpi; } }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Host.OperatingSystem; } }
	}

	public static class Random
	{
		internal static System.Random generator = new System.Random(Host.DefaultSeed);

		/// <summary>
		/// Never 1, as NextDouble excludes it; Unity's value and its float Range both include the
		/// upper end.
		/// </summary>
		public static float value { get { return (float)generator.NextDouble(); } }

		// min inclusive, max exclusive
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class TextAsset : Object
	{
		[SerializeField] private string m_Text;

		public TextAsset(string name, string text)
		{
			this.name = name;
			m_Text = text;
		}

		public string text { get { return m_Text; } }
		/// <summary>
		/// Re-encodes the text as UTF-8; Unity's bytes are the asset file's raw bytes, which differ
		/// for other encodings or a byte order mark.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(m_Text); } }
	}
}
