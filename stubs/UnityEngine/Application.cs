// Plain stand-in of the Unity engine: input fed by the host, time, screen, application, player prefs and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Delete, Return, Escape, Space, LeftAlt, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	public struct Touch
	{
		public Vector2 position;
	}

	// The host sets each frame's input; it is reset at the end of the frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly bool[] buttons = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Press(int mouseButton) { buttons[mouseButton] = true; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		internal static void Reset()
		{
			keys.Clear();
			Array.Clear(buttons, 0, 3);
			axes.Clear();
			touches = new Touch[0];
		}

		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// This is the same as GetKey here; Unity's GetKeyDown is true only on the frame a key goes
		/// down, but this stub keeps a key only for the frame the host pressed it.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button]; }
		// Unity's default input map: Fire1, Fire2 and Fire3 are mouse buttons 0, 1 and 2.
		public static bool GetButtonDown(string name) { return name.StartsWith("Fire") && GetMouseButtonDown(name[4] - '1'); }
		public static bool anyKeyDown { get { return keys.Count > 0 || buttons.Any(b => b); } }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, unlike Unity, where it is the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Time
	{
		/// <summary>
		/// The step is a fixed 1/60 second, unlike Unity, which measures each frame.
		/// </summary>
		public static float deltaTime { get { return 1 / 60f; } }
		public static float time;
	}

	public static class Application
	{
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		public static void Quit()
		{
			Engine.Send("OnApplicationQuit");
			Engine.quit = true;
		}
	}

	// Kept in Assets/PlayerPrefs.txt, one "key=value" a line, so that progress outlives a run.
	public static class PlayerPrefs
	{
		static string File { get { return Path.Combine(Application.dataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> Read()
		{
			return System.IO.File.Exists(File)
				? System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();
		}
		public static string GetString(string key, string defaultValue = "") { string v; return Read().TryGetValue(key, out v) ? v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key, null), out v) ? v : defaultValue; }
		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.dataPath);
			System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
		}
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}
}
