/*
 * Shows the players from the last opened packet as badges under this object, highest rating first.
 * Every badge gets the shine, and a "new" label is added when the player's id is also in the
 * last-new list. Both id lists are read from PlayerPrefs.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

public class NewCardsList : MonoBehaviour {
	public GameObject PlayerBadgePrefab;

	private void Start() {
		var lastPacketIds = PlayerPrefsX.GetIntArray(PrefKeys.LastPacketIds);
		var lastPlayerData = new List<PlayerData.PlayerStruct>();

		var lastNewPacketIds = PlayerPrefsX.GetIntArray(PrefKeys.LastNewPacketIds);

		var playerData = PlayerData.GetPlayerData();
		foreach (var id in lastPacketIds) {
			// Indexing the dictionary throws if a stored id has no player in the loaded data.
			lastPlayerData.Add(playerData[id]);
		}

		lastPlayerData.Sort(new PlayerDataRatingComparer());

		foreach (var playerDataItem in lastPlayerData) {
			var playerBadge = Instantiate(PlayerBadgePrefab);
			playerBadge.transform.SetParent(transform);
			playerBadge.transform.localPosition = Vector3.zero;
			playerBadge.transform.localScale = Vector3.one;

			var playerBadgeScript = playerBadge.transform.GetComponent<PlayerBadge>();
			playerBadgeScript.PlayerId = playerDataItem.id;
			playerBadgeScript.HasShine = true;
			foreach (var id in lastNewPacketIds) {
				if (playerDataItem.id == id) {
					playerBadgeScript.SetNew(true);
					break;
				}
			}
		}
	}

	private class PlayerDataRatingComparer : IComparer<PlayerData.PlayerStruct> {
		public int Compare(PlayerData.PlayerStruct x, PlayerData.PlayerStruct y) {
			// The arguments are swapped to sort in descending order, so ratings 80, 91 come out as
			// 91, 80.
			return y.rating.CompareTo(x.rating);
		}
	}
}
