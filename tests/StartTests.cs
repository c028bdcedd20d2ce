/*
 * Starts a new player, passes the intro and checks that the twelve wheel seats each show a badge
 * whose name and rating text match the player its PlayerBadge names, and that the HUD shows the
 * starting balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests {
	[Fact]
	public void PlayOpensTheSpinSceneWithTwelveCardsOnTheWheel() {
		Game.NewPlayer();
		Game.Run("wait 1");
		Assert.NotNull(GameObject.Find("/Canvas/Intro"));
		Game.Run("tap Intro.StartPlay", "wait 2");
		var rotator = GameObject.Find("/Canvas/Spinner/Rotator").transform;
		int badges = 0;
		// Iterating a Transform visits its direct children, one per wheel seat.
		foreach (Transform seat in rotator) {
			var badge = seat.Find("Badge");
			var player = PlayerData.GetPlayerData()[badge.GetComponent<PlayerBadge>().PlayerId];
			Assert.Equal(player.name, badge.Find("NameValue").GetComponent<Text>().text);
			Assert.Equal(player.rating.ToString(), badge.Find("RatingValue").GetComponent<Text>().text);
			badges++;
		}
		Assert.Equal(12, badges);
		Assert.Equal("30", Game.Find<Text>("/Canvas/HUD/CurrencyDisplay/Value").text);
	}
}
