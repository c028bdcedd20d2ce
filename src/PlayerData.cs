/*
 * Loads nation and player records lazily from the "nations" and "players" JSON text resources into
 * static caches, indexes players by id, and counts players per nation. Collected player ids are
 * stored in PlayerPrefs. Their per-nation counts are derived on demand and dropped by
 * AddCollectedPlayers, so the next LoadData rebuilds them. Every static getter calls LoadData
 * first, while GetPlayer relies on the constructor having done so.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerData {
   	private static Dictionary<int, NationStruct> nationData;
	private static List<PlayerStruct> playerDataList;
	private static Dictionary<int, PlayerStruct> playerDataDict;

	private static Dictionary<int, int> playerCountForNation;
	private static Dictionary<int, int> collectedPlayerCountForNation;

	public PlayerData() {
		LoadData();
	}

	/// <summary>
	/// Guards the one-time parse. The collected counts have their own null check below because they
	/// are rebuilt after each collection change.
	/// </summary>
	private static bool wasLoaded = false;

	public static void LoadData() {
		if (!wasLoaded) {
			nationData = LoadNationData();
			playerDataList = LoadPlayerData(nationData);
			playerDataDict = new Dictionary<int, PlayerStruct>();
			foreach (var player in playerDataList) {
				// Add throws on a duplicate player id in the data.
				playerDataDict.Add(player.id, player);
			}

			playerCountForNation = new Dictionary<int, int>();
			foreach (var player in playerDataList) {
				var nationId = player.nation.id;
				if (!playerCountForNation.ContainsKey(nationId)) {
					playerCountForNation.Add(nationId, 0);
				}

				playerCountForNation[nationId] += 1;
			}

			wasLoaded = true;
		}

		if (collectedPlayerCountForNation == null) {
			var collectedPlayersData = GetCollectedPlayers();

			collectedPlayerCountForNation = new Dictionary<int, int>();
			foreach (var playerId in collectedPlayersData) {
				// Stored ids that are missing from the loaded data are skipped rather than
				// counted.
				if (playerDataDict.ContainsKey(playerId)) {
					var collectedPlayerData = playerDataDict[playerId];
					var nationId = collectedPlayerData.nation.id;
					if (!collectedPlayerCountForNation.ContainsKey(nationId)) {
						collectedPlayerCountForNation.Add(nationId, 0);
					}

					collectedPlayerCountForNation[nationId] += 1;
				}
			}
		}
	}

	public static Dictionary<int, NationStruct> GetNationData() {
		LoadData();

		return nationData;
	}

	public static Dictionary<int, PlayerStruct> GetPlayerData() {
		LoadData();

		return playerDataDict;
	}

	public PlayerStruct GetPlayer(int id) {
		// There is no LoadData call here, and direct indexing throws KeyNotFoundException for an
		// unknown id.
		return playerDataDict[id];
	}

	public static PlayerStruct GetRandomPlayer() {
		LoadData();

		// The integer upper bound is exclusive, so the index stays within the list.
		return playerDataList[UnityEngine.Random.Range(0, playerDataList.Count)];
	}

	public static int GetPlayerCountForNation(int id) {
		LoadData();

		// Throws for a nation with no players, unlike the collected count below, which returns 0.
		return playerCountForNation[id];
	}

	public static List<PlayerStruct> GetPlayersForNation(int id) {
		LoadData();

		var playersForNation = new List<PlayerStruct>();
		foreach (var playerData in playerDataList) {
			if (playerData.nation.id == id) {
				playersForNation.Add(playerData);
			}
		}

		return playersForNation;
	}	

	public static int GetPlayerCollectionCountForNation(int id) {
		LoadData();

		if (collectedPlayerCountForNation.ContainsKey(id)) {
			return collectedPlayerCountForNation[id];
		} else {
			return 0;
		}
	}

	private static Dictionary<int, NationStruct> LoadNationData() {
		var nationData = new Dictionary<int, NationStruct>();

		var nationAsset = (TextAsset) Resources.Load("nations", typeof(TextAsset));
		// keys and list are parallel, so the key at i names the value at list[i].
		var nationJSON = new JSONObject(nationAsset.text, -2, false, false);
		foreach (var dataJSON in nationJSON.list) {
			var nationStruct = new NationStruct();
			for (var i = 0; i < dataJSON.keys.Count; i++) {
				var key = dataJSON.keys[i];
				var element = dataJSON.list[i];
				switch (key) {
					case "name":
						nationStruct.name = element.str;
						break;

					case "id":
						nationStruct.id = (int)element.i;
						break;
				}
			}

			nationData.Add(nationStruct.id, nationStruct);
		}

		return nationData;
	}

	private static List<PlayerStruct> LoadPlayerData(Dictionary<int, NationStruct> nationData) {
		var playerData = new List<PlayerStruct>();

		var playerAsset = (TextAsset) Resources.Load("players", typeof(TextAsset));
		var playerJSON = new JSONObject(playerAsset.text, -2, false, false);
		foreach (var dataset in playerJSON.list) {
			var player = new PlayerStruct();
			for (var j = 0; j < dataset.keys.Count; j++) {
				var key = dataset.keys[j];
				var element = dataset.list[j];
				switch (key) {
					case "card":
						// The value of the card field is ignored: any player that has this key
						// becomes GoldNonRare, and one without it keeps the default Gold.
						player.cardType = PlayerStruct.CardType.GoldNonRare;
						break;

					case "id":
						// The id arrives as a string and is parsed; the stats below are read as
						// numbers.
						player.id = int.Parse(element.str);
						break;
						
					case "card_position":
						player.playingPosition = element.str;
						break;

					case "card_name":
						player.name = element.str;
						break;

					case "card_DEF":
						player.defending = (int)element.i;
						break;

					case "card_DRI":
						player.dribbling = (int)element.i;
						break;

					case "card_PAC":
						player.pace = (int)element.i;
						break;

					case "card_PAS":
						player.passing = (int)element.i;
						break;

					case "card_PHY":
						player.physical = (int)element.i;
						break;

					case "card_SHO":
						player.shooting = (int)element.i;
						break;

					case "overall_rating":
						player.rating = (int)element.i;
						break;

					case "nation_id":
						// Nations must be loaded before players. An unknown nation id throws, and
						// a player without nation_id keeps a null nation that LoadData then
						// dereferences.
						player.nation = nationData[(int)element.i];
						break;
				}
			}

			playerData.Add(player);
		}

		return playerData;
	}

	public static void AddCollectedPlayers(int[] playerIds) {
		// The dictionary acts as a set that merges ids without duplicates: stored 3, 5 plus new 5,
		// 7 saves three ids.
		var newPlayersIds = new Dictionary<int, object>();
		var collectedPlayersIds = GetCollectedPlayers();
		foreach (var playerId in collectedPlayersIds) {
			newPlayersIds[playerId] = null;
		}

		foreach (var playerId in playerIds) {
			newPlayersIds[playerId] = null;
		}

		var newPlayersIdsArray = new int[newPlayersIds.Count];
		newPlayersIds.Keys.CopyTo(newPlayersIdsArray, 0);

		PlayerPrefsX.SetIntArray(Assets.Scripts.PrefKeys.CollectedPlayersIds, newPlayersIdsArray);

		// Dropping the cached counts makes the next LoadData recount them from the updated list.
		collectedPlayerCountForNation = null;
	}

	public static int[] GetCollectedPlayers() {
		return PlayerPrefsX.GetIntArray(Assets.Scripts.PrefKeys.CollectedPlayersIds);
	}

	public static bool IsPlayerCollected(int id) {
		// Reads PlayerPrefs on each call and scans the list linearly.
		var collectedPlayerIds = PlayerData.GetCollectedPlayers();
		foreach (var playerId in collectedPlayerIds) {
			if (playerId == id) {
				return true;
			}
		}

		return false;
	}

	public class NationStruct {
		public int id;
		public string name;
	}
	
	public class PlayerStruct {
		public CardType cardType;
		public int id;
		public string name;
		public int defending;
		public int dribbling;
		public int pace;
		public int passing;
		public int physical;
		public int shooting;
		public int rating;
		public string playingPosition;
		public NationStruct nation;

		/// <summary>
		/// Gold is the first value, so a new PlayerStruct holds it until a card key is seen.
		/// </summary>
		public enum CardType {
			Gold,
			GoldNonRare
		}
	}
}
