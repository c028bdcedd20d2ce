/*
 * Drives host-level behaviour: the back key, pausing, the leaderboard, logged screens and events,
 * and how the screen size sets the canvas fit. Several tests read the console text that
 * Game.Capture collects from the game and its services.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class HostTests {
	static bool Open(string dialog) { return GameObject.Find("/Canvas/HUD/DialogCanvas/" + dialog) != null; }

	[Fact]
	public void BackClosesTheSurveyThenADialogThenGoesBackOrOffersToQuit() {
		Game.NewPlayer();
		Game.Run("wait 1", "tap NavigationAction.ShowCashDispenserDialog");
		Pollfish.PollfishInitFunction(0, 20, "", false, true);
		Pollfish.ShowPollfish();
		// Each back closes only the topmost layer: first the survey, then the shop. Only at the
		// base screen does it bring up the quit dialog.
		Game.Run("back", "wait 1");
		Assert.False(Pollfish.IsOpen());
		Assert.True(Open("ShopDialog"));
		Game.Run("back", "wait 1");
		Assert.False(Open("ShopDialog"));
		Assert.False(Open("QuitDialog"));
		Game.Run("back", "wait 1");
		Assert.True(Open("QuitDialog"));
		Game.Run("tap Intro.StartPlay", "wait 1", "tap NavigationAction.ShowCountryProgress", "wait 1", "back", "wait 1");
		Assert.Equal("spin", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Contains("session stopped", Game.Capture("tap QuitDialog.Quit"));
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void PauseSchedulesTheDailyReminderUnlessTheCollectionIsComplete() {
		Game.NewPlayer();
		var output = Game.Capture("pause", "notification");
		// 86400 seconds is 24 hours, which matches the 24_hour label of the event that follows.
		Assert.Contains("\"You've earned some cash!\" id 1 in 86400 s, then every 86400 s", output);
		Assert.Contains("event notification/clicked/24_hour", output);
		PlayerData.AddCollectedPlayers(PlayerData.GetPlayerData().Keys.ToArray());
		Assert.DoesNotContain("earned", Game.Capture("pause"));
		// After two pauses, the notifications controller still sits on exactly one root.
		Assert.Single(Engine.Roots, r => r.GetComponent<NotificationsController>() != null);
	}

	[Fact]
	public void TheLeaderboardShowsTheBestScoreAndTenRows() {
		Game.NewPlayer();
		Social.ReportScore(4321, "YOUR_LEADERBOARD_ID", ok => { });
		Assert.Contains("your best score 4321", Game.Capture("tap NavigationAction.ShowLeaderboard"));
		Game.Run("tap BaseDialog.Show 3", "wait 1");
		var rows = GameObject.Find("/Canvas/HUD/DialogCanvas/LeaderboardDialog/Dialog/LeaderboardList/Viewport/Content").transform.Cast<Transform>().ToArray();
		Assert.Equal(10, rows.Length);
		Assert.Equal(1234.ToString("N0"), rows[9].Find("ScoreText").GetComponent<Text>().text);
		Assert.Equal("blank", rows[9].Find("ThumbnailMask/ProfileImage").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void EachSceneLogsItsScreenAndEventsGoAsSent() {
		Game.NewPlayer();
		var output = Game.Capture("tap Intro.StartPlay", "wait 1", "tap NavigationAction.ShowMoreGames", "tap SpinnerController.Spin");
		Assert.Contains("GoogleAnalyticsV4: screen spin", output);
		Assert.Contains("GoogleAnalyticsV4: event spin/success", output);
		Assert.Contains("opens https://admin.appnext.com/", output);
		Assert.DoesNotContain("session started", output);
	}

	[Theory]
	[InlineData(1080, 2160, 0f, 420, 25)]
	[InlineData(1080, 1080, 0.45f, 50, 5)]
	[InlineData(2160, 1080, 0.9f, 160, 10)]
	public void TheScreenFitFollowsTheAspectRatioAndTheDragThresholdTheDpi(int width, int height, float match, float dpi, int threshold) {
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		Game.NewPlayer();
		// The defaults are restored before the asserts, so a failing assert cannot leave later
		// tests with a changed screen.
		Screen.width = 1080;
		Screen.height = 1920;
		Screen.dpi = 420;
		// 1080x2160 gives 0, a square screen 0.45 and 2160x1080 gives 0.9, compared to three
		// decimal places.
		Assert.Equal(match, Game.Find<CanvasScaler>("/Canvas").matchWidthOrHeight, 3);
		Assert.Equal(threshold, Game.Find<EventSystem>("EventSystem").pixelDragThreshold);
	}
}
