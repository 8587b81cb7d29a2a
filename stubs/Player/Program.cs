// Stand-in for the Unity player: boots the game on the engine stand-in and plays it from commands read on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	static int Main()
	{
		EngineLoop.Boot(GameStart.Scenes, null, typeof(GameStart).Assembly);
		string line;
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			string arg = words.Length > 1 ? words[1] : "";
			bool done = true;
			switch (words[0])
			{
				case "click": done = EngineLoop.Click(arg); break;
				case "press": done = EngineLoop.Press(arg); break;
				case "release": done = EngineLoop.Release(arg); break;
				case "drag": done = words.Length > 2 && EngineLoop.Drag(arg, Number(words[2])); break;
				case "key": EngineLoop.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); EngineLoop.Frame(); break;
				case "axis": EngineLoop.SetAxis(arg, words.Length > 2 ? Number(words[2]) : 0f); break;
				case "wait": EngineLoop.RunSeconds(Number(arg)); break;
				case "show": Show(); break;
				case "quit": EngineLoop.QuitRequested = true; break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
			if (!done)
				Console.WriteLine("no active object " + arg);
		}
		// The player tears the scene down as it stops, so scripts hear OnDisable and OnDestroy.
		foreach (GameObject root in EngineLoop.Roots)
			UnityEngine.Object.DestroyImmediate(root);
		return 0;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The active objects under the UI, indented by depth, as a screen shows them: a widget only while
	// it is enabled, a label with its text, a sprite with its sprite name, a slider with its value.
	static void Show()
	{
		foreach (GameObject root in EngineLoop.Roots.Where(r => r.activeSelf).ToList())
		{
			if (root.GetComponentsInChildren<MonoBehaviour>(true).Any(c => c is UIRoot || c is UnityEngine.UI.Graphic))
				Show(root.transform, 0);
		}
	}

	static void Show(Transform t, int depth)
	{
		// A widget (label, sprite, texture, graphic) shows only while enabled; an object whose widgets are
		// all off shows nothing itself, and its children are listed in its place.
		Component[] all = t.GetComponents<Component>();
		Component[] parts = all.Where(c => !(IsWidget(c) && !((Behaviour)c).enabled)).ToArray();
		bool shown = parts.Length == all.Length || parts.Any(IsWidget);
		string text = string.Join(" ", parts
			.Select(c => c is UnityEngine.UI.Text ui ? ui.text : c is UILabel l ? l.text : c is UISprite p ? p.spriteName
				: c is UISlider b ? b.value.ToString("0.###", CultureInfo.InvariantCulture) : c is UIToggle g ? (g.value ? "on" : "off") : null)
			.Where(s => !string.IsNullOrEmpty(s)).Select(s => "\"" + s.Replace("\n", "\\n") + "\""));
		if (shown)
			Console.WriteLine(new string(' ', depth * 2) + t.name + (text.Length > 0 ? "  " + text : ""));
		for (int i = 0; i < t.childCount; i++)
		{
			if (t.GetChild(i).gameObject.activeSelf)
				Show(t.GetChild(i), shown ? depth + 1 : depth);
		}
	}

	static bool IsWidget(Component c)
	{
		return c is UIWidget || c is UnityEngine.UI.Graphic;
	}
}
