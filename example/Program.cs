// The host's part: registers the scenes, starts the first one, and turns each line of standard
// input into one frame's input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
	static GameObject pointed;

	public static void Main(string[] args)
	{
		Scenes.mobile = args.Contains("mobile");
		Scenes.Register();
		string first = args.FirstOrDefault(a => a != "mobile");
		Engine.LoadLevel(first == null ? (object)0 : first);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// A line is one frame; "wait" runs frames of its own and "show" prints after the line's frame.
	public static void Run(string line)
	{
		bool frame = line.Trim() == "", show = false;
		foreach (string command in line.Split(';').Select(c => c.Trim()).Where(c => c != ""))
		{
			string[] w = command.Split(' ');
			string rest = command.Substring(w[0].Length).Trim();
			frame |= w[0] != "wait" && w[0] != "show";
			switch (w[0])
			{
				case "wait": for (int i = 0; i < Number(w[1]) * 60 && !Engine.quit; i++) Engine.Frame(); break;
				case "show": show = true; break;
				case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
				case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
				case "press": Input.Press(int.Parse(w[1])); break;
				case "axis": Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(w.Last())); break;
				case "touch": Input.touches = new[] { new Touch { position = new Vector2(Number(w[1]), Number(w[2])) }, new Touch { position = new Vector2(Number(w[3]), Number(w[4])) } }; break;
				case "click": Click(rest); break;
				case "type": GUI.Type(int.Parse(w[1]), rest.Substring(w[1].Length).Trim()); break;
				case "point": Point(GameObject.Find(rest)); break;
				case "scroll": GameObject.Find(rest.Substring(0, rest.LastIndexOf(' '))).GetComponent<Scrollbar>().value = Number(w.Last()); break;
				default: Console.WriteLine("Unknown command: " + command); break;
			}
		}
		if (frame && !Engine.quit) Engine.Frame();
		if (show) Console.Write(Show());
	}

	// The Nth UI Button with that label (its name or a Text under it) is clicked at once; else the
	// Nth GUI button or toggle with that label answers in this frame.
	static void Click(string label)
	{
		int n, space = label.LastIndexOf(' ');
		if (space > 0 && int.TryParse(label.Substring(space + 1), out n)) label = label.Substring(0, space);
		else n = 1;
		Button button = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>()
			.Where(b => b.name == label || b.GetComponentsInChildren<Text>().Any(t => t.text == label)).Skip(n - 1).FirstOrDefault();
		if (button != null) button.onClick.Invoke();
		else GUI.Click(label, n);
	}

	static void Point(GameObject target)
	{
		if (pointed != null)
			foreach (MonoBehaviour b in pointed.GetComponents<MonoBehaviour>())
			{
				if (b is IPointerExitHandler) ((IPointerExitHandler)b).OnPointerExit(new PointerEventData());
				if (b is IDeselectHandler) ((IDeselectHandler)b).OnDeselect(new BaseEventData());
			}
		pointed = target;
		if (target != null)
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
			{
				if (b is IPointerEnterHandler) ((IPointerEnterHandler)b).OnPointerEnter(new PointerEventData());
				if (b is ISelectHandler) ((ISelectHandler)b).OnSelect(new BaseEventData());
			}
	}

	// The screen: each active object with its world and screen position, z rotation and look, then the GUI.
	public static string Show()
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder("Scene " + SceneManager.activeScene + "\n");
		Camera cam = Camera.main;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
		{
			s.AppendFormat("  {0} at {1} z {2:F0}", t.name, t.position, t.eulerAngles.z);
			Vector3 screen = cam == null || t is RectTransform ? Vector3.zero : cam.WorldToScreenPoint(t.position);
			if (screen.z > 0) s.Append(" screen " + (Vector2)screen);
			SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
			Image image = t.GetComponent<Image>();
			Text text = t.GetComponent<Text>();
			if (sprite != null && sprite.sprite != null) s.Append(" sprite " + sprite.sprite.name);
			if (image != null) s.Append(" image " + (image.sprite == null ? "none" : image.sprite.name) + " " + image.color);
			if (text != null) s.Append(" text \"" + text.text + "\" " + text.color);
			s.AppendLine();
		}
		s.AppendLine("  GUI:");
		foreach (string c in GUI.controls) s.AppendLine("    " + c);
		return s.ToString();
	}
}
