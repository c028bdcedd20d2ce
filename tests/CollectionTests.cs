/*
 * Checks the collection screens against PlayerData: the last pack's contents, the country list
 * with its completion stars, that list's scroll position, and one country's players.
 * Players(nation, count) builds the block of ids a nation owns, twenty per nation, so nation 3 is
 * 41 to 60.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests {
	static int[] Players(int nation, int count) { return Enumerable.Range(20 * (nation - 1) + 1, count).ToArray(); }
	static int Rating(int id) { return PlayerData.GetPlayerData()[id].rating; }
	static Transform[] Children(string path) { return GameObject.Find(path).transform.Cast<Transform>().ToArray(); }
	static bool Active(Transform badge, string child) { return badge.Find(child).gameObject.activeSelf; }

	[Fact]
	public void PackContentsShowTheLastPackBestFirstWithTheNewOnesLabelled() {
		Game.NewPlayer();
		PlayerPrefsX.SetIntArray(PrefKeys.LastPacketIds, new[] { 1, 2, 3 });
		PlayerPrefsX.SetIntArray(PrefKeys.LastNewPacketIds, new[] { 2 });
		Game.Run("tap Intro.StartPlay", "wait 1", "tap SpinnerController.LoadPacketContentsExplorer", "wait 1");
		var badges = Children("/Canvas/NewCardsList");
		var ids = badges.Select(b => b.GetComponent<PlayerBadge>().PlayerId).ToArray();
		// Compares ratings rather than ids, so players of equal rating may come in either order
		// without failing the test.
		Assert.Equal(new[] { 1, 2, 3 }.OrderByDescending(Rating).Select(Rating), ids.Select(Rating));
		Assert.All(badges, b => Assert.True(Active(b, "ShineParent")));
		Assert.Equal(ids.Select(id => id == 2), badges.Select(b => Active(b, "NewLabelImage")));
	}

	[Fact]
	public void TheCountryListOrdersByCompletionThenNameAndGivesStarsAtItsThresholds() {
		Game.NewPlayer();
		// Nation 3 is complete at 20, nation 5 has 14 and nation 7 has 13. The other seven nations
		// hold none and follow in the expected order.
		PlayerData.AddCollectedPlayers(Players(3, 20).Concat(Players(5, 14)).Concat(Players(7, 13)).ToArray());
		Game.Run("tap NavigationAction.ShowCountryProgress", "wait 1");
		var badges = Children("/Canvas/CountryBadgeList/Viewport/Content");
		Assert.Equal(new[] { 3, 5, 7, 1, 2, 4, 6, 8, 9, 10 }, badges.Select(b => b.GetComponent<CountryBadge>().NationId));
		Assert.Equal("14/20", badges[1].Find("Content/CompletionLabel").GetComponent<Text>().text);
		// A star counts only where the star shows and its empty slot is hidden. 20, 14, 13 and 0
		// players give 3, 2, 1 and 0 stars, so the second star starts at 14.
		var stars = badges.Take(4).Select(b => Enumerable.Range(1, 3).Count(i => Active(b, "Content/StarHolder/Star" + i) && !Active(b, "Content/StarHolder/Slot" + i)));
		Assert.Equal(new[] { 3, 2, 1, 0 }, stars);
	}

	[Fact]
	public void BackFromACountryKeepsTheListScrolledAndOtherScenesOpenItAtTheTop() {
		Game.NewPlayer();
		const string scroll = "scroll /Canvas/CountryBadgeList/Viewport/Content";
		Game.Run("tap NavigationAction.ShowCountryProgress", "wait 1", scroll + " 300", "tap CountryBadge.ShowCountryLevel 2", "wait 1", "back", "wait 1");
		// The scroll command with no amount prints the content's position, which Capture returns.
		Assert.Equal("Content at y 300", Game.Capture(scroll).Trim());
		Game.Run("tap NavigationAction.ShowSpinScene", "wait 1", "tap NavigationAction.ShowCountryProgress", "wait 1");
		Assert.Equal("Content at y 0", Game.Capture(scroll).Trim());
	}

	[Fact]
	public void CountryProgressShowsTheNationWithItsCollectedPlayersFirst() {
		Game.NewPlayer();
		PlayerData.AddCollectedPlayers(new[] { 41, 60 });
		Game.Run("tap NavigationAction.ShowCountryProgress", "wait 1", "tap CountryBadge.ShowCountryLevel", "wait 1");
		Assert.Equal("England", Game.Find<Text>("/Canvas/CountryBanner/CountryName").text);
		Assert.Equal("Flags/3", Game.Find<Image>("/Canvas/CountryBanner/FlagImage").sprite.name);
		var badges = Children("/Canvas/CountryPlayersBadgeList");
		var ids = badges.Select(b => b.GetComponent<PlayerBadge>().PlayerId).ToArray();
		// The key puts collected players ahead of the rest and orders each group by rating, as
		// long as ratings differ by less than 1000.
		System.Func<int, int> key = id => Rating(id) + (PlayerData.IsPlayerCollected(id) ? 1000 : 0);
		Assert.Equal(Players(3, 20).Select(key).OrderByDescending(k => k), ids.Select(key));
		// Ids 41 and 60 are collected and shown at full alpha. The third badge is uncollected, so
		// it is at half alpha and has no shine.
		Assert.Equal(new[] { 1f, 1f, 0.5f }, badges.Take(3).Select(b => b.GetComponent<Image>().color.a));
		Assert.Equal(new[] { true, true, false }, badges.Take(3).Select(b => Active(b, "ShineParent")));
	}

}
