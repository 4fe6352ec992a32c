// Stands in for the Unity player: Host lets example/ and tests/ register and load scenes and run frames; Engine runs the objects.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		internal const int DefaultSeed = 1;
		internal static int screenWidth = 1280, screenHeight = 720;
		internal static float screenDpi = 320f;

		// raised at the end of Reset, for stand-ins that keep static state
		public static event Action Resetting;

		public static TextWriter Out { get; set; } = Console.Out;
		public static bool ThrowOnError { get; set; }
		public static int Errors { get; set; }
		public static bool QuitRequested { get; set; }
		public static string DataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string CachePath { get; set; } = Path.Combine(Path.GetTempPath(), "GameCache");
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static string OperatingSystem { get; set; } = "Android OS 4.4.2 / API-19";

		// a fresh engine: every live object gets OnDisable/OnDestroy, then all objects, scenes, prefs, keys,
		// time, level and random seed are forgotten
		public static void Reset()
		{
			bool throwing = ThrowOnError;
			ThrowOnError = false;
			try {
				foreach (GameObject go in Engine.objects.ToArray())
					if (go && go.transform.parent == null)
						Engine.DestroyNow(go);
			} finally {
				ThrowOnError = throwing;
			}
			Engine.objects.Clear();
			Engine.scenes.Clear();
			Engine.destroyQueue.Clear();
			Coroutines.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Engine.time = Engine.fixedTime = 0.0;
			Engine.frameCount = 0;
			Engine.loadedLevel = 0;
			Engine.pendingLevel = -1;
			Time.timeScale = 1f;
			Application.targetFrameRate = -1;
			Random.generator = new System.Random(DefaultSeed);
			SetScreen(1280, 720, 320f);
			SystemLanguage = SystemLanguage.English;
			OperatingSystem = "Android OS 4.4.2 / API-19";
			QuitRequested = false;
			Errors = 0;
			if (Resetting != null)
				Resetting();
		}

		public static void SetScreen(int width, int height, float dpi)
		{
			screenWidth = width;
			screenHeight = height;
			screenDpi = dpi;
		}

		// build makes the scene's objects; their Awake and OnEnable run once all of it exists
		public static void RegisterScene(int index, Action build)
		{
			Engine.scenes[index] = build;
		}

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index);
		}

		// an asset root: it and what is parented under it stay out of the scene; Instantiate makes live clones
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.prefabRoot = true;
			return go;
		}

		public static void Frame()
		{
			Engine.Frame();
		}

		public static void Wait(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60f - 1e-3f);
			for (int i = 0; i < frames; i++)
				Engine.Frame();
		}

		public static void KeyDown(KeyCode key)
		{
			Input.pending.Add(new KeyValuePair<KeyCode, bool>(key, true));
		}

		public static void KeyUp(KeyCode key)
		{
			Input.pending.Add(new KeyValuePair<KeyCode, bool>(key, false));
		}

		// down during the next frame, released after it
		public static void Tap(KeyCode key)
		{
			KeyDown(key);
			KeyUp(key);
		}

		public static void ApplicationPause(bool paused)
		{
			Messages.Send(Engine.objects.FindAll(go => go.IsLive), "OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
		}

		public static void ApplicationQuit()
		{
			Messages.Send(Engine.objects.FindAll(go => go.IsLive), "OnApplicationQuit", null, SendMessageOptions.DontRequireReceiver);
		}

		// live scene root objects in creation order, active or not
		public static IEnumerable<GameObject> Roots
		{
			get { return Engine.objects.FindAll(go => go.IsLive && go.transform.parent == null); }
		}
	}

	internal static class Engine
	{
		internal const float FixedStep = 0.02f;
		internal const float frameDelta = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		internal static double time, fixedTime;
		internal static bool inFixedStep;
		internal static int frameCount, loadedLevel, pendingLevel = -1;
		private static int holdDepth;

		// While held (a scene build, an Instantiate) new and activated objects wait for Release to wake them.
		internal static void Hold()
		{
			holdDepth++;
		}

		internal static void Release()
		{
			if (--holdDepth == 0)
				foreach (GameObject go in objects.ToArray())
					if (go.IsLive && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							Wake(c);
		}

		// Awake once, and OnEnable, for a component of an active scene object
		internal static void Wake(Component c)
		{
			GameObject go = c.gameObject;
			if (holdDepth > 0 || c.destroyed || !go.IsLive || !go.activeInHierarchy)
				return;
			if (!c.awoken) {
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed || !go.activeInHierarchy)
					return;
			}
			if (!c.enableSent && c.IsOn) {
				c.enableSent = true;
				Call(c, "OnEnable");
			}
		}

		internal static void Call(Component c, string message)
		{
			Messages.Deliver(c, message, null);
		}

		internal static void HierarchyChanged(GameObject go, bool wasActive)
		{
			if (wasActive == go.activeInHierarchy || !go.IsLive)
				return;
			foreach (GameObject g in go.Subtree())
				foreach (Component c in g.components.ToArray()) {
					if (wasActive)
						Disable(c);
					else if (g.activeInHierarchy)
						Wake(c);
				}
		}

		private static void Disable(Component c)
		{
			if (c.enableSent) {
				c.enableSent = false;
				Call(c, "OnDisable");
			}
			if (c is MonoBehaviour)
				Coroutines.StopAll((MonoBehaviour)c);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, delay > 0f ? time + delay : double.NegativeInfinity));
		}

		// OnDisable then OnDestroy (for what woke) through the object's hierarchy, then it is gone
		internal static void DestroyNow(Object obj)
		{
			if (obj is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
				return;
			}
			GameObject go = obj as GameObject;
			List<Component> parts = go != null ? new List<Component>() : new List<Component> { obj as Component };
			if (go != null)
				foreach (GameObject g in go.Subtree())
					parts.AddRange(g.components);
			parts.RemoveAll(c => c == null);
			foreach (Component c in parts)
				Disable(c);
			foreach (Component c in parts)
				if (c.awoken && !c.destroyed)
					Call(c, "OnDestroy");
			foreach (Component c in parts)
				c.destroyed = true;
			if (go != null) {
				go.transform.Adopt(null);
				foreach (GameObject g in go.Subtree()) {
					g.destroyed = true;
					objects.Remove(g);
				}
			} else if (parts.Count > 0)
				parts[0].gameObject.components.Remove(parts[0]);
			obj.destroyed = true;
		}

		private static void DestroyDue()
		{
			for (int i = 0; i < destroyQueue.Count; i++) {
				if (destroyQueue[i].Value > time)
					continue;
				Object obj = destroyQueue[i].Key;
				destroyQueue.RemoveAt(i--);
				if (obj)
					DestroyNow(obj);
			}
		}

		// unloads the scene (all but DontDestroyOnLoad roots; prefabs too) and builds the new one
		internal static void LoadLevel(int index)
		{
			pendingLevel = -1;
			Action build;
			if (!scenes.TryGetValue(index, out build)) {
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go && go.transform.parent == null && !(go.dontDestroy && go.IsLive))
					DestroyNow(go);
			loadedLevel = index;
			Hold();
			try {
				build();
			} finally {
				Release();
			}
			DestroyDue();
		}

		// one frame of 1/60 s: fixed steps, Update, coroutines, LateUpdate, then destroys and a level load
		internal static void Frame()
		{
			frameCount++;
			Input.BeginFrame();
			time += frameDelta * Time.timeScale;
			while (fixedTime + FixedStep <= time + 1e-7) {
				fixedTime += FixedStep;
				inFixedStep = true;
				try {
					Tick("FixedUpdate");
					Physics.SimulateStep();
				} finally {
					inFixedStep = false;
				}
			}
			Tick("Update");
			Coroutines.Step();
			Tick("LateUpdate");
			DestroyDue();
			if (pendingLevel >= 0)
				LoadLevel(pendingLevel);
		}

		// Start for every component due one, then the message to each enabled component of active scene
		// objects that has it
		private static void Tick(string message)
		{
			for (int pass = 0; pass < 2; pass++)
				foreach (GameObject go in objects.ToArray())
					if (go.IsLive && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (Started(c) && pass == 1 && Messages.Find(c.GetType(), message).Length > 0)
								Messages.Deliver(c, message, null);
		}

		private static bool Started(Component c)
		{
			if (c.destroyed || !c.awoken || !c.IsOn || !c.gameObject.activeInHierarchy)
				return false;
			if (!c.started) {
				c.started = true;
				Call(c, "Start");
			}
			return !c.destroyed && c.IsOn && c.gameObject.activeInHierarchy;
		}
	}
}
