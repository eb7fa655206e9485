// Stand-in for the Unity engine's runtime services: time, input, screen, resources, player
// preferences, application, debug output, coroutine waits and script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		Space,
		Escape
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
		public int fingerId;
		public Vector2 position;
	}

	// Keys and touches last one frame; the host sets them.
	public static class Input
	{
		internal static List<KeyCode> keys = new List<KeyCode>();
		internal static List<Touch> touches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed at 800 by 480 and 160 dpi unless code assigns them; in Unity they report
		/// the real display and are read-only.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static float dpi = 160f;
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject prefab;
			return prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	// Kept in a plain file of "key<TAB>value" lines.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		internal static Dictionary<string, string> values;
		static bool changed;

		static Dictionary<string, string> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] pair = line.Split('\t');
					if (pair.Length == 2) values[pair[0]] = pair[1];
				}
			return values;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		static void Set(string key, string value)
		{
			Values()[key] = value;
			changed = true;
		}

		public static void Save()
		{
			if (!changed) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values()) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
			changed = false;
		}
	}

	public static class Application
	{
		/// <summary>
		/// This only prints the address, whereas Unity passes it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }

		// Ends the start program.
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so adding the component does not add the required one, as Unity
		/// does.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
