// The host's part of Unity: it builds a scene's objects with their components and inspector
// values, as the scene file would, then lets the engine stand-in awaken them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Scene
	{
		// A scene object named after its first component.
		public static T Add<T>(string name = null, Transform parent = null) where T : Component
		{
			var go = new GameObject(name ?? typeof(T).Name);
			if (parent != null) go.transform.SetParent(parent);
			return go.AddComponent<T>();
		}
		public static GameObject Object(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent);
			go.SetActive(active);
			return go;
		}
		// A prefab asset carrying one component.
		public static T Prefab<T>(string name = null) where T : Component
		{
			GameObject prefab = EngineLoop.Prefab(name ?? typeof(T).Name);
			prefabs.Add(prefab);
			return prefab.AddComponent<T>();
		}
		static readonly List<GameObject> prefabs = new List<GameObject>();

		// Every inspector slot still empty (a GameObject, Transform, UI component, sprite or FSM
		// field) gets a blank object of its type under its owner, as a scene would have one.
		// Slots typed with the game's own components stay as the scene definition sets them.
		public static void FillEmptySlots(IEnumerable<GameObject> roots)
		{
			var queue = new Queue<GameObject>(roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject));
			while (queue.Count > 0)
			{
				GameObject g = queue.Dequeue();
				foreach (Component c in g.GetComponents<Component>())
				{
					if (c.GetType().Assembly == typeof(GameObject).Assembly) continue;
					foreach (FieldInfo f in Slots(c.GetType()))
					{
						if (f.GetValue(c) is UnityEngine.Object o && o) continue;
						object blank = Blank(f.FieldType, f.Name, g.transform);
						if (blank == null) continue;
						f.SetValue(c, blank);
						if (blank is Component bc) queue.Enqueue(bc.gameObject);
						else if (blank is GameObject bg) queue.Enqueue(bg);
					}
				}
			}
		}
		static IEnumerable<FieldInfo> Slots(Type t)
		{
			return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
		}
		static object Blank(Type type, string name, Transform owner)
		{
			if (type == typeof(Sprite)) return new Sprite { name = name };
			if (type == typeof(GameObject)) return Object(name, owner);
			bool engineType = type.Assembly == typeof(GameObject).Assembly || type.Name == "PlayMakerFSM";
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || !engineType) return null;
			if (type == typeof(Transform) || type == typeof(RectTransform)) return Object(name, owner).transform;
			return Object(name, owner).AddComponent(type);
		}

		// Serialized lists are never null in a loaded scene.
		static void EmptyLists(IEnumerable<GameObject> roots)
		{
			foreach (Component c in roots.SelectMany(r => r.GetComponentsInChildren<Component>(true)))
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
						f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
		}
		// A scene object by name, inactive ones included (a typed command may name a hidden panel).
		public static GameObject Find(string name)
		{
			return EngineLoop.SceneRoots().SelectMany(r => r.GetComponentsInChildren<Transform>(true))
				.Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
		}

		// The start: builds the scene and runs its first two seconds of game time (Awake, Start, login).
		public static void Start(string scene)
		{
			Build(scene);
			EngineLoop.RunFor(2f);
			EngineLoop.Settle();
		}

		// Builds the named scene on a fresh engine: "game" or "admin".
		public static void Build(string scene)
		{
			EngineLoop.Reset();
			prefabs.Clear();
			Facebook.Unity.FB.IsInitialized = false;
			Facebook.Unity.AccessToken.CurrentAccessToken = null;
			EngineLoop.LoadScene(() =>
			{
				if (scene == "game") GameScene.Build();
				else if (scene == "admin") AdminScene.Build();
				else throw new ArgumentException("unknown scene: " + scene);
				List<GameObject> all = EngineLoop.SceneRoots().Concat(prefabs).ToList();
				FillEmptySlots(all);
				EmptyLists(all);
			});
		}
	}
}
