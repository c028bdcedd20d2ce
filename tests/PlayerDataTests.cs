/*
 * Checks the bundled player table against fixed expectations: its size, the even split across
 * nations, the full record of one player and that at least one card has the Gold type.
 */
using Xunit;

public class PlayerDataTests {
	[Fact]
	public void TheShippedDataHoldsTwoHundredPlayersInTenNationsOfTwenty() {
		var players = PlayerData.GetPlayerData();
		Assert.Equal(200, players.Count);
		Assert.Equal(10, PlayerData.GetNationData().Count);
		foreach (var nation in PlayerData.GetNationData().Values) {
			Assert.Equal(20, PlayerData.GetPlayerCountForNation(nation.id));
		}
		// Players are keyed by id, so 1 here is a dictionary key, not the second entry.
		var first = players[1];
		Assert.Equal("Kai Estano", first.name);
		Assert.Equal("GK", first.playingPosition);
		// The stat order compared is rating, pace, shooting, passing, dribbling, defending,
		// physical.
		Assert.Equal(new[] { 77, 58, 75, 55, 84, 65, 54 }, new[] { first.rating, first.pace, first.shooting, first.passing, first.dribbling, first.defending, first.physical });
		Assert.Equal("Argentina", first.nation.name);
		Assert.Equal(PlayerData.PlayerStruct.CardType.GoldNonRare, first.cardType);
		Assert.Contains(players.Values, p => p.cardType == PlayerData.PlayerStruct.CardType.Gold);
	}
}
