// Stand-in for Unity's player loop (no Unity counterpart by this name): the scene's objects, the
// game clock that the host advances frame by frame, and the order in which Unity calls a
// component's messages, invokes and coroutines. The host and tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static bool QuitRequested;
		public static bool Loading;
		public static bool Echo = true;
		public static List<string> Log = new List<string>();
		public static List<Exception> Errors = new List<Exception>();
		internal static int frameCount;
		internal static double now;

		static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Action> later = new List<Action>();
		class InvokeEntry { public MonoBehaviour owner; public string method; public double due, repeat; }
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();

		public static void Later(Action a) { later.Add(a); }
		public static bool Busy { get { return later.Count > 0; } }

		internal static void Register(GameObject g) { objects.Add(g); }
		public static List<GameObject> SceneRoots() { return SceneObjects().Where(g => g.transform.parent == null).ToList(); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }

		// Builds a scene as Unity loads one: inspector values are in place before any Awake.
		public static void LoadScene(Action build)
		{
			bool was = Loading;
			Loading = true;
			try { build(); } finally { Loading = was; }
			if (!Loading) foreach (GameObject g in SceneObjects()) AwakenObject(g);
		}
		// A prefab: an asset that gets no messages and is not found in the scene.
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			g.asset = true;
			g.activeCached = false;
			return g;
		}

		internal static void AwakenObject(GameObject g)
		{
			g.activeCached = g.activeInHierarchy;
			if (!g.activeCached) return;
			foreach (Component c in g.components.ToList()) if (!c.awoken) Awaken(c);
		}
		internal static void Awaken(Component c)
		{
			c.awoken = true;
			if (!(c is MonoBehaviour)) return;
			Messages.Send(c, "Awake");
			if (!c.destroyed && ((Behaviour)c).enabled) { c.enabledCached = true; Messages.Send(c, "OnEnable"); }
		}
		internal static void RefreshActive(GameObject root)
		{
			if (Loading) return;
			foreach (GameObject g in Subtree(root))
			{
				bool now = g.activeInHierarchy;
				if (now == g.activeCached) continue;
				g.activeCached = now;
				foreach (Component c in g.components.ToList())
				{
					if (!(c is Behaviour b) || c.destroyed) continue;
					if (now && !c.awoken) Awaken(c);
					else if (c.awoken && b.enabled && c.enabledCached != now) { c.enabledCached = now; Messages.Send(c, now ? "OnEnable" : "OnDisable"); }
					if (!now) StopCoroutines(c as MonoBehaviour);
				}
			}
		}
		internal static void RefreshEnabled(Behaviour b)
		{
			if (Loading || !b.awoken || !b.gameObject.activeInHierarchy || b.enabledCached == b.enabled) return;
			b.enabledCached = b.enabled;
			Messages.Send(b, b.enabled ? "OnEnable" : "OnDisable");
		}
		internal static IEnumerable<GameObject> Subtree(GameObject g)
		{
			yield return g;
			foreach (Transform t in g.transform.children.ToList())
				foreach (GameObject d in Subtree(t.gameObject)) yield return d;
		}

		public static void Frame()
		{
			frameCount++;
			// The clock is the frame count over 30, so frames are exactly 1/30 second apart (frame
			// 45 is at 1.5 s) whatever real time passes, unlike Unity's measured frame times.
			now = frameCount / 30.0;
			List<Action> ready = later;
			later = new List<Action>();
			foreach (Action a in ready) Run(a);
			var live = behaviours.Where(Runs).ToList();
			foreach (MonoBehaviour m in live)
				if (Runs(m) && !m.started) { m.started = true; Messages.Send(m, "Start"); }
			foreach (MonoBehaviour m in live)
				if (Runs(m) && m.started) Messages.Send(m, "Update");
			foreach (InvokeEntry e in invokes.ToList())
			{
				if (!invokes.Contains(e) || now + 0.0001 < e.due) continue;
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (e.repeat < 0) invokes.Remove(e); else e.due += Math.Max(e.repeat, 1.0 / 30);
				Messages.Send(e.owner, e.method);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.waitFor != null ? c.waitFor.done : now + 0.0001 >= c.waitUntil) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			foreach (var d in toDestroy.ToList())
				if (d.Value <= now + 0.0001) { toDestroy.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
		}
		static bool Runs(MonoBehaviour m) { return !m.destroyed && m.awoken && m.enabled && m.gameObject.activeCached; }

		public static void RunFor(float seconds)
		{
			double end = now + seconds - 0.0001;
			while (now < end && !QuitRequested) Frame();
		}
		// Runs frames until no answer is in flight (at least one frame).
		public static void Settle(int maxFrames = 300)
		{
			do Frame(); while (Busy && --maxFrames > 0);
		}

		public static void Quit()
		{
			foreach (GameObject g in SceneObjects())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					if (m.awoken && !m.destroyed) Messages.Send(m, "OnApplicationQuit");
		}

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); later.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear();
			Log.Clear(); Errors.Clear();
			PlayerPrefs.DeleteAll();
			now = 0; frameCount = 0;
			Random.InitState(0);
			QuitRequested = false; Loading = false;
			Analytics.Analytics.Events.Clear();
		}

		internal static void Run(Action a)
		{
			try { a(); }
			catch (Exception ex) { Fail(ex); }
		}
		internal static void Fail(Exception ex)
		{
			Errors.Add(ex);
			Debug.LogError(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}

		// Invokes
		internal static void AddInvoke(MonoBehaviour m, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = m, method = method, due = now + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour m) { invokes.RemoveAll(e => e.owner == (object)m); }
		internal static bool IsInvoking(MonoBehaviour m, string method) { return invokes.Any(e => e.owner == (object)m && e.method == method); }

		// Coroutines: the first step runs at once, as in Unity.
		internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			var c = new Coroutine { owner = m, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception ex) { Fail(ex); more = false; }
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			if (y is WaitForSeconds w) c.waitUntil = now + w.seconds;
			else if (y is Coroutine inner) c.waitFor = inner;
			else if (y is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
			else c.waitUntil = now + 1.0 / 60;
		}
		internal static void StopCoroutines(MonoBehaviour m)
		{
			if (m == null) return;
			foreach (Coroutine c in coroutines) if (c.owner == (object)m) c.done = true;
		}

		// Destroy: takes effect at the end of the frame.
		internal static void ScheduleDestroy(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, double>(o, now + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) DestroyComponent(c);
				g.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour && c.awoken)
			{
				if (c.enabledCached && c.gameObject.activeInHierarchy) Messages.Send(c, "OnDisable");
				Messages.Send(c, "OnDestroy");
			}
			c.destroyed = true;
			if (c is MonoBehaviour mb) behaviours.Remove(mb);
			invokes.RemoveAll(e => e.owner == (object)c);
			StopCoroutines(c as MonoBehaviour);
		}
	}

	// Instantiate: clones an object tree with its components and their serialized field values,
	// pointing references inside the tree at the clone's parts, as a prefab does.
	static class Clone
	{
		internal static Object Instantiate(Object original, Transform parent)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			bool was = EngineLoop.Loading;
			EngineLoop.Loading = true;
			GameObject dst;
			try
			{
				dst = CloneTree(src, map);
				dst.name = src.name + "(Clone)";
				dst.transform.localPosition = src.transform.position;
				foreach (var pair in map.ToList())
					if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
				if (parent != null) dst.transform.SetParent(parent, false);
			}
			finally { EngineLoop.Loading = was; }
			if (!was) foreach (GameObject g in EngineLoop.Subtree(dst)) EngineLoop.AwakenObject(g);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.activeSelfField = src.activeSelfField;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.Attach(dst);
				dst.components.Add(d);
				map[c] = d;
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(dst.transform, false);
			return dst;
		}
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object v = f.GetValue(src);
					if (v is Events.UnityEventBase e && f.GetValue(dst) is Events.UnityEventBase de)
						de.CopyPersistent(e, o => o is Object uo && map.TryGetValue(uo, out Object m) ? m : o);
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
					if (Copyable(v, out object mapped, map)) f.SetValue(dst, mapped);
				}
			}
		}
		static bool Copyable(object v, out object mapped, Dictionary<Object, Object> map)
		{
			mapped = v;
			// Any value type is copied as it stands, including a struct of the game's own that
			// lacks [Serializable], which Unity would leave at its default in a clone.
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { if (map.TryGetValue(o, out Object m)) mapped = m; return true; }
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { Copyable(a.GetValue(i), out object e, map); copy.SetValue(e, i); }
				mapped = copy;
				return true;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { Copyable(e, out object me, map); list.Add(me); }
				mapped = list;
				return true;
			}
			// An object of a [Serializable] class, alone or inside an array or List, is handed
			// over as the same instance, so original and clone share it, whereas Unity's
			// serialization gives the clone its own copy.
			return t.IsDefined(typeof(SerializableAttribute), false) && !(v is IDictionary);
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
