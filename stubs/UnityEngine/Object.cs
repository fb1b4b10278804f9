// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour:
// a plain object tree that sends Unity's messages by name (Awake, OnEnable, Start, Update,
// OnDisable, OnDestroy), clones trees (Instantiate) and finds live components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if (obj) EngineLoop.ScheduleDestroy(obj, 0f); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Instantiate(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Clone.Instantiate(original, null);
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// Only the position is applied and the rotation argument is ignored, whereas Unity
			// sets the clone's rotation too.
			if (go != null) go.transform.position = position;
			return o;
		}
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone.Instantiate(original, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			if (typeof(MonoBehaviour).IsAssignableFrom(type))
				return EngineLoop.behaviours.Where(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy).ToArray();
			return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, activeSelfField = true, awoken;
		internal bool activeCached;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			// Every object here gets a RectTransform, so a check that transform is a RectTransform
			// holds for any object, whereas Unity's new GameObject gets a plain Transform.
			transform = new RectTransform();
			transform.Attach(this);
			components.Add(transform);
			EngineLoop.Register(this);
			activeCached = activeInHierarchy;
		}

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool IsAsset { get { return transform.root.gameObject.asset; } }

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			activeSelfField = value;
			EngineLoop.RefreshActive(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy && !EngineLoop.Loading) EngineLoop.Awaken(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (g.destroyed || (!includeInactive && !g.activeInHierarchy && !g.IsAsset)) return;
			list.AddRange(g.components.Where(c => !c.destroyed && c is T).Cast<T>());
			foreach (Transform t in g.transform.children.ToList()) Collect(t.gameObject, includeInactive, list);
		}

		// A host command's message by name, e.g. `call PlayfabManager.gameObject SendMessage NAME [VALUE]`.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToList())
				if (c is MonoBehaviour && !c.destroyed) received |= Messages.Send(c, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return EngineLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		GameObject owner;
		internal bool awoken, started, enabledCached;
		internal void Attach(GameObject go)
		{
			owner = go;
			if (this is MonoBehaviour m) EngineLoop.behaviours.Add(m);
		}
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (var c in GetComponentsInChildren<MonoBehaviour>())
				received |= Messages.Send(c, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set { if (enabledField == value) return; enabledField = value; EngineLoop.RefreshEnabled(this); }
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal double waitUntil;
		internal Coroutine waitFor;
	}
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Starts the coroutine and runs its first step even on an inactive object, where Unity
		/// refuses with an error that the game object is inactive.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

		/// <summary>
		/// A name with no matching method is still scheduled and later sends nothing, with no
		/// error, where Unity logs that the method could not be called.
		/// </summary>
		public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineLoop.CancelInvoke(this); }
		public bool IsInvoking(string methodName) { return EngineLoop.IsInvoking(this, methodName); }
	}

	// Calls a message by name on a component, private methods included, as Unity does: a receiver
	// with a parameter is called only with a value of its type (no value, as Invoke sends, calls none).
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			cache[(type, name)] = m;
			return m;
		}

		internal static bool Send(Component c, string name, object arg = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(arg))
			{
				Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": it takes a " + ps[0].ParameterType.Name + ", given " + (arg == null ? "no value" : "a " + arg.GetType().Name));
				return true;
			}
			try
			{
				object r = m.Invoke(c, ps.Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { EngineLoop.Fail(ex.InnerException); }
			return true;
		}
	}
}
