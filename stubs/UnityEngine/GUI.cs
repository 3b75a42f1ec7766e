// Plain stand-in of the Unity engine: the immediate GUI draws nothing; it records each frame's controls
// for the host, and answers the clicks and typing that the host gives it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { }
	public class GUILayoutOption { }
	public enum EventType { Layout, Repaint }
	// The GUI event that OnGUI is called for.
	public class Event
	{
		public static Event current = new Event();
		public EventType type;
	}

	public static class GUI
	{
		public static GUISkin skin;
		// The last frame's controls, in order: "Kind: text" or "Kind: text = value".
		public static List<string> controls = new List<string>();
		static List<string> frame = new List<string>();
		static readonly Dictionary<string, int> labels = new Dictionary<string, int>();
		static string clickLabel;
		static int clickIndex, fields;
		static readonly Dictionary<int, string> typed = new Dictionary<int, string>();

		// The Nth (from 1) button or toggle with that label answers in the next frame.
		public static void Click(string label, int n = 1) { clickLabel = label; clickIndex = n; }
		// The Nth (from 1) text field of the next frame returns the text.
		public static void Type(int n, string text) { typed[n] = text; }

		internal static void BeginFrame() { frame = new List<string>(); labels.Clear(); fields = 0; }
		internal static void EndFrame() { controls = frame; clickLabel = null; typed.Clear(); }

		internal static void Record(string kind, string text, object value = null)
		{
			frame.Add(kind + ": " + text + (value == null ? "" : " = " + value));
		}
		internal static bool Clicked(string kind, string text, object value = null)
		{
			Record(kind, text, value);
			int n;
			labels[text] = n = (labels.ContainsKey(text) ? labels[text] : 0) + 1;
			return text == clickLabel && n == clickIndex && Event.current.type == EventType.Repaint;
		}
		internal static string Field(string text)
		{
			string t;
			if (!typed.TryGetValue(++fields, out t)) t = text;
			Record("TextField " + fields, t);
			return t;
		}

		public static void Box(Rect position, string text) { Record("Box", text); }
		public static bool Button(Rect position, string text) { return Clicked("Button", text); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", image == null ? null : image.name, position.x + "," + position.y); }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("Label", text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked("Button", text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Clicked("Toggle", text, value) ? !value : value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
	}
}
