// The host's typed commands, one a line, standing for the player's clicks (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Commands
	{
		// A command acts only through public members, as a button's handler does; `get` may read any field.
		const BindingFlags Public = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy;
		const BindingFlags All = Public | BindingFlags.NonPublic;

		// Runs one command line and returns what it answers (null for none).
		public static string Run(string line)
		{
			// Splitting drops empty entries, so runs of spaces count as one. w[0] is the verb,
			// w[1] the path and w[2] onward the rest; for `call`, the arguments start at w[3].
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return null;
			switch (w[0])
			{
				case "call":
					// The target may be a Type when the path is static, and then the method search
					// runs over that type. OrderBy sorts false before true, so overloads whose
					// parameter count equals the argument count are tried before the rest-of-line
					// match.
					object target = Resolve(w[1], Public);
					// The last of a method's string parameters takes the rest of the line, spaces included.
					MethodInfo m = (target as Type ?? target.GetType()).GetMethods(Public).Where(x => x.Name == w[2])
						.OrderBy(x => x.GetParameters().Length != w.Length - 3).FirstOrDefault(x => x.GetParameters().Length == w.Length - 3
							|| x.GetParameters().Length > 0 && x.GetParameters().Length < w.Length - 3 && x.GetParameters().Last().ParameterType == typeof(string))
						?? throw new ArgumentException("no method " + w[2] + " with " + (w.Length - 3) + " arguments on " + w[1]);
					int n = m.GetParameters().Length;
					// Example: for "call Chat Send hello there all", w has 3 arguments. If Send
					// takes one string, n is 1, and Take(3) plus the joined Skip(3) gives [call,
					// Chat, Send, "hello there all"]. With two parameters, the second gets "there
					// all".
					if (n < w.Length - 3) w = w.Take(2 + n).Append(string.Join(" ", w.Skip(2 + n))).ToArray();
					object[] args = m.GetParameters().Select((p, i) => Convert(w[3 + i], p.ParameterType)).ToArray();
					// Static methods are invoked with a null instance even when the path named a
					// scene component.
					object r = m.Invoke(m.IsStatic ? null : target, args);
					// A returned IEnumerator is run as a coroutine on the target, when the target
					// is a MonoBehaviour, and gets no answer line (see the return below).
					if (r is IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
					EngineLoop.Settle();
					return r == null || r is IEnumerator ? null : w[1] + "." + w[2] + " -> " + Format(r);
				case "click":
					object pressed = Resolve(w[1], Public);
					// The path may resolve to the Button itself or to another component on the
					// same object that carries one.
					var button = pressed as Button ?? ((Component)pressed).GetComponent<Button>();
					// This mirrors a real click: a non-interactable button, or one inside an
					// inactive hierarchy, is not pressed, and the answer names it instead.
					if (button.interactable && button.gameObject.activeInHierarchy) button.onClick.Invoke();
					else return w[1] + " is not clickable";
					EngineLoop.Settle();
					return null;
				case "get":
					return w[1] + " = " + Format(Resolve(w[1]));
				case "type":
					((InputField)Resolve(w[1], Public)).text = string.Join(" ", w.Skip(2));
					return null;
				case "toggle":
					((Toggle)Resolve(w[1], Public)).isOn = w[2] == "on";
					EngineLoop.Settle();
					return null;
				case "wait":
					// Seconds are parsed with the invariant culture, so "0.5" reads the same on
					// every machine locale.
					EngineLoop.RunFor(float.Parse(w[1], CultureInfo.InvariantCulture));
					return null;
				case "events":
					object fsm = Resolve(w[1]);
					// Reads the public field named Events on whatever the path resolved to,
					// through the broader All flags.
					return w[1] + " events = " + Format(fsm.GetType().GetField("Events").GetValue(fsm));
				case "quit":
					EngineLoop.Quit();
					EngineLoop.QuitRequested = true;
					return null;
				default:
					throw new ArgumentException("unknown command: " + w[0]);
			}
		}

		// OBJECT[.FIELD...]: a scene object's component (the one named OBJECT, else its first
		// game component), or a static path such as Lantelin.Account.Login.
		public static object Resolve(string path, BindingFlags flags = All)
		{
			string[] parts = path.Split('.');
			object cur = null;
			int i = 1;
			// The first word is tried as a scene object name before it is tried as a type.
			GameObject go = Scene.Find(parts[0]);
			if (go != null)
			{
				// Preference order is the component whose type name equals the object's name, then
				// the first MonoBehaviour, then the GameObject. For example
				// "GUIManager.SpinButton" picks the GUIManager component.
				cur = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == parts[0])
					?? go.GetComponents<MonoBehaviour>().FirstOrDefault() ?? (object)go;
				// If the chosen component lacks the next member, another component on the same
				// object that has it is used. Failing that, the GameObject is used if it has the
				// member; otherwise the choice stays and Get throws.
				if (parts.Length > 1 && cur is Component cc && Member(cur, parts[1], flags) == null)
					cur = cc.gameObject.GetComponents<Component>().FirstOrDefault(c => Member(c, parts[1], flags) != null) ?? (Member(go, parts[1], flags) != null ? go : cur);
			}
			else
			{
				Type t = null;
				// The prefix grows a word at a time until a type matches. For
				// "Lantelin.Account.Login" it tries "Lantelin", then "Lantelin.Account", and so
				// on. The loop leaves i one past the words used, so the decrement makes i the
				// index of the first member word.
				for (; i <= parts.Length && t == null; i++) t = FindType(string.Join(".", parts.Take(i)));
				i--;
				if (t == null) throw new ArgumentException("no scene object or type " + parts[0]);
				cur = t;
			}
			// Each remaining word steps one level deeper through Get.
			for (; i < parts.Length; i++)
			{
				cur = Get(cur, parts[i], flags);
			}
			return cur;
		}
		/// <summary>
		/// A full name matches in any of the three assemblies; a short name matches only in the
		/// global namespace or the listed ones. The first match in assembly order wins.
		/// </summary>
		static Type FindType(string name)
		{
			// Only the game's, the stand-ins' and the host's own types.
			return new[] { typeof(PlayerManager), typeof(GameObject), typeof(Commands) }.Select(t => t.Assembly).SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => t.FullName == name || t.Name == name && (t.Namespace == null || t.Namespace == "BrivaVia" || t.Namespace == "Host" || t.Namespace == "UnityEngine" || t.Namespace == "PlayFab"));
		}
		static MemberInfo Member(object o, string name, BindingFlags flags)
		{
			Type t = o as Type ?? o.GetType();
			// Fields win over properties, and properties over nested types, when names collide.
			return (MemberInfo)t.GetField(name, flags) ?? (MemberInfo)t.GetProperty(name, flags) ?? t.GetNestedType(name, flags);
		}
		static object Get(object cur, string name, BindingFlags flags)
		{
			// A numeric word indexes a list, as in "OponentCards_UI.0"; an index out of range
			// throws.
			if (cur is IList list && int.TryParse(name, out int index)) return list[index];
			// Dictionary keys are compared by ToString, so enum keys are named by their enum name.
			if (cur is IDictionary dict)
				foreach (DictionaryEntry de in dict) if (de.Key.ToString() == name) return de.Value;
			// A Type here means static access, so the member is read with a null instance.
			object target = cur is Type ? null : cur;
			switch (Member(cur, name, flags))
			{
				case FieldInfo f: return f.GetValue(target);
				case PropertyInfo p: return p.GetValue(target);
				case Type nested: return nested;
			}
			throw new ArgumentException("no member " + name + " on " + cur);
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s);
			// Any other word, such as "false" or "off", gives false.
			if (t == typeof(bool)) return s == "true" || s == "on" || s == "1";
			// A Unity object parameter is written as a path and resolved like the command target.
			if (typeof(UnityEngine.Object).IsAssignableFrom(t)) return Resolve(s, Public);
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		public static string Format(object v)
		{
			// A destroyed Unity object is not a C# null, but Unity's bool operator makes it false
			// here, so it prints as "null".
			if (v is UnityEngine.Object o && !o) return "null";
			switch (v)
			{
				case null: return "null";
				case string s: return s;
				case float f: return f.ToString(CultureInfo.InvariantCulture);
				// Text must come before the general Unity Object case, which would print the
				// object's name instead of its text.
				case Text text: return text.text;
				case UnityEngine.Object uo: return uo.name;
				// Dictionaries are matched before IEnumerable, since they are enumerable too;
				// strings are matched earlier for the same reason.
				case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(d[k]))) + "}";
				case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
				default: return System.Convert.ToString(v, CultureInfo.InvariantCulture);
			}
		}
	}
}
