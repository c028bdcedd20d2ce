/*
 * Drives the game through scripted taps and waits, then checks the saved packet, the collection,
 * the balance and the on-screen text against the rules of a spin; the last test calls the card
 * randomizer directly. Each test begins with Game.NewPlayer, so balances start from the same
 * point.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpinTests {
	/// <summary>
	/// Looks up a card's rating by player id; it doubles as the selector for Max over packet ids.
	/// </summary>
	static int Rating(int id) { return PlayerData.GetPlayerData()[id].rating; }

	[Fact]
	public void ARoundPaysTheBestCardOfThePackAndEverySecondRevealShowsAnAd() {
		Game.NewPlayer();
		Game.Run("tap Intro.StartPlay", "wait 3");
		Game.Run("tap SpinnerController.Spin", "wait 1");
		// A new player starts with 30, so this shows a charge of 10 taken before the reveal.
		Assert.Equal(20, GameData.GetCurrencyValue());
		var output = Game.Capture("wait 14");
		Assert.DoesNotContain("interstitial shown", output);
		var packet = PlayerPrefsX.GetIntArray(PrefKeys.LastPacketIds);
		Assert.Equal(12, packet.Length);
		// Slot 0 of the saved packet holds its highest-rated card.
		Assert.Equal(packet.Max(Rating), Rating(packet[0]));
		Assert.Equal(12, PlayerData.GetCollectedPlayers().Length);
		// The payout is the best rating minus 85, added to the 20 left after the charge; a best
		// rating of 88 ends at 23, one below 85 lowers the balance.
		Assert.Equal(20 + Rating(packet[0]) - 85, GameData.GetCurrencyValue());
		Assert.Equal(GameData.GetCurrencyValue().ToString(), Game.Find<Text>("/Canvas/HUD/CurrencyDisplay/Value").text);
		Assert.Equal(GameData.GetScore().ToString("N0"), Game.Find<Text>("/Canvas/Spinner/ScoreDisplay/Value").text);
		Assert.Contains("PlayGames: score " + GameData.GetScore() + " reported", output);
		// The first reveal showed no ad; two more trips to the spin scene bring one.
		Assert.Contains("interstitial shown", Game.Capture("tap NavigationAction.ShowSpinScene", "wait 3", "tap NavigationAction.ShowSpinScene", "wait 15"));
	}

	[Fact]
	public void AShortBalanceSpendsNothingAndOpensTheDialog() {
		Game.NewPlayer();
		Game.Run("tap Intro.StartPlay", "wait 3");
		// 30 minus 25 leaves 5, below the charge of 10, so the spin must spend nothing.
		GameData.SpendCurrencyValue(25);
		Game.Run("tap SpinnerController.Spin");
		Assert.Equal(5, GameData.GetCurrencyValue());
		Assert.NotNull(GameObject.Find("/Canvas/HUD/DialogCanvas/InsufficientCurrencyDialog"));
	}

	[Fact]
	public void PacksHoldTwelveDistinctCardsAndTheWheelPutsTheBestAtTheChosenIndex() {
		Game.NewPlayer();
		// Lowest rating among the top twelve, so each pack needs one card at least this good.
		var best = PlayerData.GetPlayerData().Values.OrderByDescending(p => p.rating).Take(12).Min(p => p.rating);
		var pack = CleverRandomizer.GetCards();
		Assert.Equal(12, pack.Distinct().Count());
		Assert.Contains(pack, id => Rating(id) >= best);
		int chosen;
		var wheel = CleverRandomizer.GetRouletteCards(pack, out chosen);
		Assert.Equal(12, wheel.Distinct().Count());
		Assert.Equal(pack.Max(Rating), Rating(wheel[chosen]));
		// Three hundred packs together must reach every player in the data.
		Assert.Equal(PlayerData.GetPlayerData().Count, Enumerable.Range(0, 300).SelectMany(i => CleverRandomizer.GetCards()).Distinct().Count());
		// With every player collected, packs must still fill twelve distinct cards.
		PlayerData.AddCollectedPlayers(PlayerData.GetPlayerData().Keys.ToArray());
		Assert.Equal(12, CleverRandomizer.GetCards().Distinct().Count());
	}
}
