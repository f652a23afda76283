// Stand-in for the Unity player: registers the scenes, loads pregame, then plays the game from commands
// typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Player {
	public static void Main() {
		Boot();
		string line;
		// ReadLine gives null at end of input, so a piped script of commands plays through and
		// then the program exits.
		while ((line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Boot() {
		Engine.Reset();
		Scenes.Register();
		Engine.Load("pregame");
	}

	public static void Command(string line) {
		// Runs of spaces give no empty words; a blank line leaves words empty, so command is ""
		// and reaches the unknown-command branch.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		if (command == "move" && words.Length == 3) {
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
			// One frame is stepped so that the scripts' Update sees the new mouse position.
			Engine.Step();
		} else if (command == "down" || command == "up") {
			Input.SetMouseButton(0, command == "down");
			Engine.Step();
		} else if (command == "wait" && words.Length == 2) {
			// The seconds become frames of 0.02 s each, so wait 1 runs 50 frames.
			Engine.Run(Number(words[1]));
		} else if (command == "show") {
			Show();
		} else {
			Console.WriteLine("unknown command: " + line + " (try move X Y, down, up, wait S, show)");
		}
	}

	static float Number(string word) {
		// InvariantCulture reads a dot as the decimal point whatever the locale; a word that is
		// not a number throws out of Command.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy).ToArray()) {
			string shows = "";
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null && text.text != null)
				shows += " text \"" + text.text + "\"";
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.sprite != null)
				shows += " sprite " + sprite.sprite.name;
			if (g.animation != null && g.animation.isPlaying)
				shows += " plays " + g.animation.current.name;
			// Objects with no text, no sprite and no playing clip are not listed.
			if (shows == "")
				continue;
			Vector3 pixel = Camera.main.WorldToScreenPoint(g.transform.position);
			Console.WriteLine(Path(g.transform) + " " + Math.Round(pixel.x) + "," + Math.Round(pixel.y) + shows);
		}
	}

	static string Path(Transform t) {
		// Names are joined from the root down, e.g. PickableItems/PickableItem1/sprite.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
