/*
 * Spends and recharges coins directly through GameData while listening on CurrencyValueChanged.
 * Spending 30 leaves 0, the spin then fails, and the survey reward brings the balance to 150.
 */
using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests {
	[Fact]
	public void CoinsAreSpentAndRechargedAndAShortBalanceSpendsNothing() {
		PlayerPrefs.DeleteAll();
		int heard = -1;
		GameData.CurrencyValueDelegate listener = value => heard = value;
		GameData.CurrencyValueChanged += listener;
		Assert.Equal(30, GameData.GetCurrencyValue());
		Assert.True(GameData.SpendCurrencyValue(30));
		Assert.Equal(0, heard);
		Assert.False(GameData.SpendCurrencyValue(GameData.SpinCurrencyCost));
		GameData.RechargeCurrencyValue(GameData.SurveyReward);
		// Removing the listener keeps this test's lambda off the static event during later tests.
		GameData.CurrencyValueChanged -= listener;
		Assert.Equal(150, heard);
		Assert.Equal(150, GameData.GetCurrencyValue());
	}
}
