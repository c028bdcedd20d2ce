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

	public static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
}
