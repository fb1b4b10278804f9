// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events: UI components that keep their
// values (text, sprite, fill, colour, interactable, isOn) and events whose listeners run on Invoke.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners added while a scene loads stand for the ones set in the inspector: Instantiate
	// copies them, pointed at the clone's own components.
	public abstract class UnityEventBase
	{
		internal abstract void CopyPersistent(UnityEventBase from, Func<object, object> map);
		internal static D Rebind<D>(D d, Func<object, object> map) where D : Delegate
		{
			object target = map(d.Target);
			return target == d.Target ? d : (D)Delegate.CreateDelegate(typeof(D), target, d.Method);
		}
	}

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> listeners = new List<UnityAction>(), persistent = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); if (EngineLoop.Loading) persistent.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); persistent.Remove(call); }
		internal override void CopyPersistent(UnityEventBase from, Func<object, object> map)
		{
			foreach (UnityAction call in ((UnityEvent)from).persistent) { UnityAction c = Rebind(call, map); listeners.Add(c); persistent.Add(c); }
		}
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> listeners = new List<UnityAction<T0>>(), persistent = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); if (EngineLoop.Loading) persistent.Add(call); }
		internal override void CopyPersistent(UnityEventBase from, Func<object, object> map)
		{
			foreach (UnityAction<T0> call in ((UnityEvent<T0>)from).persistent) { UnityAction<T0> c = Rebind(call, map); listeners.Add(c); persistent.Add(c); }
		}
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Selectable
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		bool isOnField;
		public bool isOn
		{
			get { return isOnField; }
			set { if (isOnField == value) return; isOnField = value; onValueChanged.Invoke(value); }
		}
	}

	public class InputField : Selectable
	{
		public UnityEvent<string> onValueChanged = new UnityEvent<string>();
		public Text textComponent; // shows what is typed, as the game reads it
		string textField = "";
		/// <summary>
		/// Setting text only stores it and copies it to textComponent; onValueChanged is not
		/// invoked, whereas setting InputField.text in Unity fires that event.
		/// </summary>
		public string text { get { return textField; } set { textField = value; if (textComponent != null) textComponent.text = value; } }
	}

	public class ScrollRect : MonoBehaviour { }

	public class Outline : MonoBehaviour
	{
		public Color effectColor = new Color(0, 0, 0, 0.5f);
	}
}
