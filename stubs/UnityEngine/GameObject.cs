// Stands in for UnityEngine.GameObject (and the SendMessage machinery): a named, tagged, layered holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool prefabRoot;
		internal bool dontDestroy;
		private readonly Transform m_Transform;

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
		}

		// a scene object, neither destroyed nor part of a prefab
		internal bool IsLive
		{
			get { return !destroyed && !m_Transform.root.gameObject.prefabRoot; }
		}

		// live scene objects, active or not, in creation order
		internal static IEnumerable<GameObject> AllInScene
		{
			get { return Engine.objects.FindAll(go => go.IsLive); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			Engine.HierarchyChanged(this, was);
		}

		internal void Attach(Component c)
		{
			c.gameObjectField = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = typeof(Object).Assembly.GetType(className);
			if (type == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((type = a.GetType(className)) != null)
						break;
			if (type == null) {
				Debug.LogError("AddComponent: script '" + className + "' not found");
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType)) {
				Debug.LogError("AddComponent: cannot add " + componentType.Name + " to " + name);
				return null;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Wake(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] found = GetComponentsInChildren(type, false);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		// depth first, this object first; objects that are not active are left out unless includeInactive
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in Subtree())
				if (includeInactive || go.activeInHierarchy)
					found.AddRange(go.GetComponents(type));
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}

		// this object and its descendants, depth first
		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(list);
			return list;
		}

		private void AddSubtree(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in m_Transform.children)
				child.gameObject.AddSubtree(list);
		}

		// the first active scene object with this name, or with this path ("a/b", "/root/b")
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Engine.objects) {
				if (!go.IsLive || go.name != path[0] || name.StartsWith("/") && go.transform.parent != null)
					continue;
				GameObject found = path.Length == 1 ? go : go.transform.Find(path[1]) == null ? null : go.transform.Find(path[1]).gameObject;
				if (found != null && found.activeInHierarchy)
					return found;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws for a
			// tag missing from the tag manager.
			return Engine.objects.Find(go => go.IsLive && go.activeInHierarchy && go.tag == tag);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(new GameObject[] { this }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = m_Transform; t != null; t = t.parent)
				chain.Add(t.gameObject);
			Messages.Send(chain, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Messages.Send(Subtree(), methodName, value, options);
		}
	}

	// Calls a method by name as Unity's messages do: public or private, 0 or 1 parameter, the most derived
	// declaration only; exceptions are logged and the caller goes on.
	internal static class Messages
	{
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
		private static Exception lastReported;

		internal static MethodInfo[] Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (cache.TryGetValue(key, out found))
				return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				found = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
					m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsAbstract && !m.ContainsGenericParameters);
				if (found.Length > 0)
					break;
			}
			cache[key] = found;
			return found;
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed)
							received |= Deliver(c, name, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// with a value the 1-parameter method is preferred, without one the parameterless method
		internal static bool Deliver(Component c, string name, object value)
		{
			MethodInfo[] methods = Find(c.GetType(), name);
			if (methods.Length == 0)
				return false;
			MethodInfo none = Array.Find(methods, m => m.GetParameters().Length == 0);
			object[] args = null;
			MethodInfo one = Array.Find(methods, m => m.GetParameters().Length == 1 && Fit(value, m.GetParameters()[0].ParameterType, out args));
			if (one != null && (value != null || none == null))
				Invoke(c, one, args);
			else if (none != null)
				Invoke(c, none, null);
			else
				Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": a " + value.GetType().Name + " does not fit its parameter");
			return true;
		}

		private static bool Fit(object value, Type p, out object[] args)
		{
			args = new object[1];
			if (value == null)
				args[0] = p.IsValueType ? Activator.CreateInstance(p) : null;
			else if (p.IsInstanceOfType(value))
				args[0] = value;
			else if (p.IsPrimitive && value is IConvertible && value.GetType().IsPrimitive)
				args[0] = Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
			else
				return false;
			return true;
		}

		internal static void Invoke(object target, MethodInfo method, object[] args)
		{
			try {
				method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Report(e.InnerException);
			}
		}

		// logs a script's exception once; the host may ask for it to be thrown on
		internal static void Report(Exception e)
		{
			// This stub logs the same exception object only once, even if it is reported again
			// later, while Unity logs every exception a message receiver throws.
			if (e != lastReported) {
				lastReported = e;
				Debug.LogException(e);
			}
			if (Host.ThrowOnError)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
		}
	}
}
