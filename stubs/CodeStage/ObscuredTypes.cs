// Stand-in for Anti-Cheat Toolkit's CodeStage.AntiCheat.ObscuredTypes: the values are held plainly
// (no memory masking); they convert to and from their plain types.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// The real type keeps an encrypted copy and can report a tampered value to its cheating
	/// detector; this stub has nothing to check, so no detection ever happens.
	/// </summary>
	public struct ObscuredInt
	{
		int value;
		public ObscuredInt(int value) { this.value = value; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt v) { return v.value; }
		public override string ToString() { return value.ToString(); }
		public string ToString(string format) { return value.ToString(format); }
		public override bool Equals(object o) { return o is ObscuredInt && ((ObscuredInt)o).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public struct ObscuredFloat
	{
		float value;
		public ObscuredFloat(float value) { this.value = value; }
		public static implicit operator ObscuredFloat(float v) { return new ObscuredFloat(v); }
		public static implicit operator float(ObscuredFloat v) { return v.value; }
		public override string ToString() { return value.ToString(); }
		public override bool Equals(object o) { return o is ObscuredFloat && ((ObscuredFloat)o).value.Equals(value); }
		public override int GetHashCode() { return value.GetHashCode(); }
	}

	public struct ObscuredBool
	{
		bool value;
		public ObscuredBool(bool value) { this.value = value; }
		public static implicit operator ObscuredBool(bool v) { return new ObscuredBool(v); }
		public static implicit operator bool(ObscuredBool v) { return v.value; }
		public override string ToString() { return value.ToString(); }
		public override bool Equals(object o) { return o is ObscuredBool && ((ObscuredBool)o).value == value; }
		public override int GetHashCode() { return value.GetHashCode(); }
	}
}
