/*
 * Keeps a daily and an overall value per GameObject, saved through Lantelin.Saver under
 * "Stat.<object name>.daily" and ".overall". Both values load lazily on the first read or Store,
 * and a key that was never saved reads as default(T).
 */
using UnityEngine;
using BrivaVia;

// A statistic kept on the device: a daily value and an overall value.
public abstract class Stat<T> : MonoBehaviour
{
	T daily;
	T overall;
	bool loaded = false;

	public T Daily
	{
		get
		{
			Load();
			return daily;
		}
	}
	public T Overall
	{
		get
		{
			Load();
			return overall;
		}
	}

	protected void Store(T daily, T overall)
	{
		// Loading first sets the flag, so a later read cannot replace the values just stored with
		// older saved ones.
		Load();
		this.daily = daily;
		this.overall = overall;
		Lantelin.Saver.Lantelin.Save(daily, Key + ".daily");
		Lantelin.Saver.Lantelin.Save(overall, Key + ".overall");
	}

	public void SM_ResetDaily()
	{
		Store(default(T), Overall);
	}

	public void SM_ResetOverAll()
	{
		Store(Daily, default(T));
	}

	string Key
	{
		get
		{
			// Two stat objects with the same name share the same saved values.
			return "Stat." + gameObject.name;
		}
	}

	void Load()
	{
		if(loaded == false)
		{
			loaded = true;
			daily = LoadValue(Key + ".daily");
			overall = LoadValue(Key + ".overall");
		}
	}

	T LoadValue(string key)
	{
		if(Lantelin.Saver.Lantelin.Exists(key))
			return Lantelin.Saver.Lantelin.Load<T>(key);
		return default(T);
	}
}

public class Stat_Int : Stat<int>
{
	public void Add(int amount)
	{
		Store(Daily + amount, Overall + amount);
	}
}

public class Stat_Float : Stat<float>
{
}

public class Stat_Bool : Stat<bool>
{
}
