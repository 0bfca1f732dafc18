// The example host: does Unity's part for the game's scripts. It builds the scene, runs frames
// from typed commands and prints what the screen and speakers would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		Start(!args.Contains("--edit"));
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			if (line.Trim().Length > 0) Run(line.Trim());
		}
	}

	/// <summary>Loads the scene, playing or in edit mode, and shows its first frame.</summary>
	public static void Start(bool playing) {
		Application.isPlaying = playing;
		Scene.Register();
		SceneManager.LoadScene(0);
		Host.Frame(1 / 60f);
	}

	static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Runs one command; the name of an axis, button or object may hold spaces.</summary>
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", words.Skip(1));
		string allButLast = string.Join(" ", words.Skip(1).Take(words.Length - 2));
		switch (words[0]) {
			case "wait":
				int frames = int.Parse(words[1]);
				float fps = words.Length > 2 ? Number(words[2]) : 60;
				for (int i = 0; i < frames && !Application.quitRequested; i++) Host.Frame(1 / fps);
				break;
			case "axis": Input.SetAxis(allButLast, Number(words[^1])); break;
			case "hold": Input.Press(rest); break;
			case "release": Input.Release(rest); break;
			case "key": Input.PressKey(Enum.Parse<KeyCode>(rest)); break;
			case "click": Find<Button>(rest)?.onClick.Invoke(); break;
			case "slide":
				var slider = Find<Slider>(allButLast);
				if (slider) slider.value = Number(words[^1]);
				break;
			case "show": foreach (var shown in Host.Show()) Console.WriteLine(shown); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	/// <summary>The component on the active object of that name.</summary>
	public static T Find<T>(string name) where T : Component {
		var found = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);
		if (!found) Console.WriteLine("no active " + typeof(T).Name + " named " + name);
		return found;
	}
}
