using UnityEngine;

/// <summary>Plays the game through example/'s start, as a player does.</summary>
static class Game {
	public static void NewPlayer() {
		PlayerPrefs.DeleteAll();
		PlayerData.AddCollectedPlayers(new int[0]);
		Program.Start();
	}

	public static void Run(params string[] commands) {
		foreach (var command in commands) Program.Execute(command);
	}

	/// <summary>Runs the commands and returns what the game and its services printed.</summary>
	public static string Capture(params string[] commands) {
		var console = System.Console.Out;
		var output = new System.IO.StringWriter();
		System.Console.SetOut(output);
		try {
			Run(commands);
		} finally {
			System.Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
}
