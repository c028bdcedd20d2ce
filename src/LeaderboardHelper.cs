/*
 * Wraps access to one leaderboard id: sign-in and score reports go through Social with their
 * results ignored, and the leaderboard screen opens through PlayGamesPlatform.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LeaderboardHelper
{
    private static string scoresLeaderboardId = "YOUR_LEADERBOARD_ID";

    public static void Authenticate()
    {
        Social.localUser.Authenticate((success) => { });
    }

    public static void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(scoresLeaderboardId);
    }

    public static void SaveScore(int score)
    {
        Social.ReportScore(score, scoresLeaderboardId, (success) => { });
    }
}
