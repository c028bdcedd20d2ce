// The start: does the host's part. It builds the scenes, runs the frames and takes a player's
// taps, one command a line, from standard input.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		foreach (var arg in args) {
			var size = Regex.Match(arg, @"^(\d+)x(\d+)$");
			if (size.Success) {
				Screen.width = int.Parse(size.Groups[1].Value);
				Screen.height = int.Parse(size.Groups[2].Value);
			} else {
				Screen.dpi = float.Parse(arg);
			}
		}
		Start();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Execute(line);
		}
		if (!Engine.HasQuit) Application.Quit();
	}

	/// <summary>Registers the scenes and opens the intro: one frame loads it, the next starts it.</summary>
	public static void Start() {
		Scenes.Register();
		Application.LoadLevel("intro");
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>Carries out one command, then runs at least one frame.</summary>
	public static void Execute(string line) {
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
			case "tap": Tap(words.Skip(1).ToArray()); break;
			case "back": Engine.ReleaseKey(KeyCode.Escape); break;
			case "wait": Engine.Run(float.Parse(words[1])); break;
			case "show": Show(words.Length > 1 ? words[1] : null); break;
			case "scroll": Scroll(words.Skip(1).ToArray()); break;
			case "pause": Engine.Pause(true); break;
			case "resume": Engine.Pause(false); break;
			case "answer": Pollfish.AnswerSurvey(); break;
			case "notification": UTNotifications.Manager.Instance.Tap(); break;
			case "quit": Application.Quit(); return;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		Engine.Frame();
	}

	/// <summary>The scene's objects in hierarchy order, inactive ones too, the prefabs not.</summary>
	private static GameObject[] SceneObjects() {
		return Engine.Roots.Where(r => r.name != Scenes.PrefabRoot).SelectMany(r => Tree(r.transform)).Select(t => t.gameObject).ToArray();
	}

	private static Transform[] Tree(Transform node) {
		return new[] { node }.Concat(node.Cast<Transform>().SelectMany(Tree)).ToArray();
	}

	/// <summary>tap Component.Method [n]: as a tap on the button wired to the n-th such component.</summary>
	private static void Tap(string[] args) {
		var parts = args.Length > 0 ? args[0].Split('.') : new string[0];
		var type = parts.Length == 2 ? typeof(Intro).Assembly.GetType(parts[0]) : null;
		var method = type == null ? null : type.GetMethod(parts[1], Type.EmptyTypes);
		var targets = type == null ? new Component[0] : SceneObjects().Select(g => g.GetComponent(type)).Where(c => c != null).ToArray();
		int n = args.Length > 1 ? int.Parse(args[1]) : 1;
		if (method == null || n < 1 || n > targets.Length) {
			Console.WriteLine("nothing to tap: " + string.Join(" ", args));
			return;
		}
		method.Invoke(targets[n - 1], null);
	}

	/// <summary>Prints each active object under the named one (the whole screen when none) with its text or its image.</summary>
	private static void Show(string name) {
		var top = name == null ? null : Named(name);
		if (name != null && top == null) return;
		foreach (var root in name == null ? Engine.Roots.Where(r => r.activeInHierarchy).ToArray() : new[] { top }) Print(root.transform, 0);
	}

	/// <summary>The named active object, or null after saying that nothing active has the name.</summary>
	private static GameObject Named(string name) {
		var found = name == null ? null : GameObject.Find(name);
		if (found == null) Console.WriteLine("nothing active is named " + name);
		return found;
	}

	/// <summary>scroll NAME [Y]: as a drag of a scroll view's content to local y Y; prints where it stands.</summary>
	private static void Scroll(string[] args) {
		var target = Named(args.FirstOrDefault());
		if (target == null) return;
		var position = target.transform.localPosition;
		if (args.Length > 1) target.transform.localPosition = new Vector3(position.x, float.Parse(args[1]), position.z);
		Console.WriteLine(target.name + " at y " + target.transform.localPosition.y);
	}

	private static void Print(Transform node, int depth) {
		if (!node.gameObject.activeInHierarchy) return;
		var text = node.GetComponent<Text>();
		var image = node.GetComponent<Image>();
		var shown = text != null ? ": " + text.text
			: image != null && image.sprite != null ? " [" + image.sprite.name + (image.color.a < 1 ? ", half transparent" : "") + "]"
			: node.GetComponent<CanvasScaler>() != null ? " (match width or height " + node.GetComponent<CanvasScaler>().matchWidthOrHeight + ")"
			: node.GetComponent<EventSystem>() != null ? " (drag threshold " + node.GetComponent<EventSystem>().pixelDragThreshold + ")" : "";
		Console.WriteLine(new string(' ', depth * 2) + node.name + shown);
		foreach (Transform child in node) Print(child, depth + 1);
	}
}
