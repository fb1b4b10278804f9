// Stand-in for Unity's small engine types: Time (the host's game clock), Vector3, Quaternion,
// Color/Color32, Mathf, Random (one seeded generator), Debug (prints a line), PlayerPrefs (in
// memory), SystemInfo, Application, Input, AudioListener and Sprite.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Advances only when EngineLoop.Frame runs, by a fixed 1/30 second a frame, so it does not
		/// follow real time as Unity's does.
		/// </summary>
		public static float time { get { return (float)EngineLoop.now; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion { }

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override bool Equals(object o) { return o is Color c && c.r == r && c.g == g && c.b == b && c.a == a; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		/// <summary>
		/// Lines go to EngineLoop.Log and, only when Echo is set, to standard output, rather than
		/// to Unity's console and log file.
		/// </summary>
		static void Write(string line)
		{
			EngineLoop.Log.Add(line);
			if (EngineLoop.Echo) Console.WriteLine(line);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing, so values live only in memory until EngineLoop.Reset clears them, unlike
		/// Unity, which stores them on disk.
		/// </summary>
		public static void Save() { }
	}

	public static class SystemInfo
	{
		// One id per machine, as a device's; the host's --device option or a test may name another device.
		public static string deviceUniqueIdentifier = Environment.MachineName.ToLowerInvariant() + "-device";
		public static string deviceModel = "Host";
		public static string operatingSystem = Environment.OSVersion.ToString();
	}

	public static class Application
	{
		public static string productName = "Game";
		public static string version = "1.0";
		/// <summary>
		/// Only sets EngineLoop.QuitRequested and logs, so the process keeps running, unlike a
		/// Unity build, which closes.
		/// </summary>
		public static void Quit() { EngineLoop.QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void LoadLevel(string name) { Debug.Log("Application.LoadLevel " + name); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		// A key pressed and released during the next frame (the host's or a test's key press).
		public static void Press(KeyCode key) { down.Add(key); up.Add(key); }
		public static bool GetKey(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Sprite : Object { }
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		// Every custom event sent, in order, for tests to read.
		public static List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}
