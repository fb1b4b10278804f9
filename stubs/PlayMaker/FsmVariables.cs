// Stand-in for PlayMaker's HutongGames.PlayMaker variables: an FSM's named variables, one object per
// name and type, created on the first lookup and the same object after.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class FsmVariables
	{
		readonly Dictionary<string, object> vars = new Dictionary<string, object>();

		public FsmInt FindFsmInt(string name) { return Find<FsmInt>(name); }
		public FsmBool FindFsmBool(string name) { return Find<FsmBool>(name); }
		public FsmString FindFsmString(string name) { return Find<FsmString>(name); }

		T Find<T>(string name) where T : NamedVariable, new()
		{
			object v;
			string key = typeof(T).Name + ":" + name;
			if (!vars.TryGetValue(key, out v))
				vars[key] = v = new T { Name = name };
			return (T)v;
		}
	}

	public abstract class NamedVariable { public string Name; }
	public class FsmInt : NamedVariable { public int Value; }
	public class FsmBool : NamedVariable { public bool Value; }
	public class FsmString : NamedVariable { public string Value = ""; }
}
