// Stand-in for Google Play Games services (sign-in is not rebuilt): the local user signs in, and
// the leaderboard keeps each board's best reported score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate() {
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get; } = new LocalUser();

		public void ReportScore(long score, string board, Action<bool> callback) {
			scores[board] = Math.Max(score, BestScore(board));
			Console.WriteLine("PlayGames: score " + score + " reported to " + board);
			callback(true);
		}

		private long BestScore(string board) { return scores.ContainsKey(board) ? scores[board] : 0; }

		public void ShowLeaderboardUI(string board) {
			Console.WriteLine("PlayGames: leaderboard " + board + ", your best score " + BestScore(board));
		}

		private class LocalUser : ILocalUser {
			public void Authenticate(Action<bool> callback) {
				Console.WriteLine("PlayGames: signed in");
				callback(true);
			}
		}
	}
}
