/*
 * Plays a fresh player through the shop, the timed coin gift and the coin display, checking the
 * balance GameData reports after each step. Each test starts from Game.NewPlayer, which wipes
 * PlayerPrefs, so a new player has 30 coins.
 */
using System;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoinsTests {
	static bool Active(string path) { return GameObject.Find(path) != null; }

	[Fact]
	public void TheShopCreditsTheSurveyOnceAndTheVideo() {
		Game.NewPlayer();
		Game.Run("wait 1", "tap NavigationAction.ShowCashDispenserDialog", "wait 1");
		Assert.Equal(2, GameObject.Find("/Canvas/HUD/DialogCanvas/ShopDialog/Dialog/CashDispenserList/Viewport/Content").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Game.Run("tap CashDispenserListItem.ExecuteCTA", "wait 1");
		Assert.False(Active("/Canvas/HUD/DialogCanvas/ShopDialog"));
		Game.Run("answer", "answer");
		// Two survey answers take the balance from 30 to 180, which is the 150 survey reward.
		Assert.Equal(180, GameData.GetCurrencyValue());
		Game.Run("tap NavigationAction.ShowCashDispenserDialog", "wait 1");
		var items = GameObject.Find("/Canvas/HUD/DialogCanvas/ShopDialog/Dialog/CashDispenserList/Viewport/Content").transform.Cast<Transform>();
		Assert.Equal(new[] { false, true }, items.Select(t => t.gameObject.activeSelf));
		// The argument picks the second offer, the one still active, which adds 30 and takes 180
		// to 210.
		Game.Run("tap CashDispenserListItem.ExecuteCTA 2");
		Assert.Equal(210, GameData.GetCurrencyValue());
	}

	[Fact]
	public void TheGiftComesOnceMoreThanTwelveHoursHavePassed() {
		Game.NewPlayer();
		InitOnce.wasInit = false;
		Game.Run("tap Intro.StartPlay");
		var recorded = PlayerPrefsX.GetLong(PrefKeys.LastCurrencyGiftTime, 0);
		Assert.NotEqual(0, recorded);
		Assert.Equal(30, GameData.GetCurrencyValue());
		// The time is stored in ticks. Moving it 13 hours back makes the next start grant one gift
		// of 30, and the 11-hour backdate below grants none, so the balance stays at 60.
		PlayerPrefsX.SetLong(PrefKeys.LastCurrencyGiftTime, recorded - TimeSpan.FromHours(13).Ticks);
		InitOnce.wasInit = false;
		Program.Start();
		Assert.Equal(60, GameData.GetCurrencyValue());
		Assert.True(PlayerPrefsX.GetLong(PrefKeys.LastCurrencyGiftTime, 0) >= recorded);
		PlayerPrefsX.SetLong(PrefKeys.LastCurrencyGiftTime, recorded - TimeSpan.FromHours(11).Ticks);
		InitOnce.wasInit = false;
		Program.Start();
		Assert.Equal(60, GameData.GetCurrencyValue());
	}

	[Fact]
	public void TheCurrencyDisplayShowsAtOnceAndAnimatesToTheExactValue() {
		Game.NewPlayer();
		GameData.RechargeCurrencyValue(70);
		Game.Run("tap Intro.StartPlay", "wait 1");
		var value = Game.Find<Text>("/Canvas/HUD/CurrencyDisplay/Value");
		Assert.Equal("100", value.text);
		GameData.RechargeCurrencyValue(1137);
		Game.Run("wait 0.1");
		Assert.NotEqual("100", value.text);
		// The expected text uses the same N0 format, so it follows the current culture's digit
		// grouping rather than a fixed separator.
		Assert.NotEqual(1237.ToString("N0"), value.text);
		Game.Run("wait 1");
		Assert.Equal(1237.ToString("N0"), value.text);
	}
}
