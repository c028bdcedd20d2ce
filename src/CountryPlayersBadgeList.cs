/*
 * Lists every player of the nation chosen in SceneParams as a PlayerBadge under this transform.
 * Collected players sort first and get a shine; uncollected players are shown anonymous, and
 * within each group higher ratings come first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountryPlayersBadgeList : MonoBehaviour {

    public GameObject PlayerBadgePrefab;

	void Start () 
    {
        int countryCode = SceneParams.CountryProgressScene.CountryCode;

        List<PlayerData.PlayerStruct> countryPlayers = PlayerData.GetPlayersForNation(countryCode);

        countryPlayers.Sort(new PlayerDataRatingComparer());

        foreach (PlayerData.PlayerStruct player in countryPlayers)
        {
            GameObject playerBadgeObject = Instantiate(PlayerBadgePrefab);
            playerBadgeObject.transform.SetParent(transform);
            playerBadgeObject.transform.localPosition = Vector3.zero;
            playerBadgeObject.transform.localScale = Vector3.one;
            
            PlayerBadge playerBadge = playerBadgeObject.transform.GetComponent<PlayerBadge>();
            playerBadge.PlayerId = player.id;

            bool playerCollected = PlayerData.IsPlayerCollected(player.id);
            playerBadge.IsAnonymous = !playerCollected;
            playerBadge.HasShine = playerCollected;
        }
	}

    private class PlayerDataRatingComparer : IComparer<PlayerData.PlayerStruct>
    {
        public int Compare(PlayerData.PlayerStruct x, PlayerData.PlayerStruct y)
        {
            var isXCollected = PlayerData.IsPlayerCollected(x.id);
            var isYCollected = PlayerData.IsPlayerCollected(y.id);

            // A collected player always precedes an uncollected one; only players with the same
            // collected state are ordered by rating, highest first, because y is compared to x.
            if (isXCollected && !isYCollected)
            {
                return -1;
            }
            
            if (isYCollected && !isXCollected)
            {
                return 1;
            }

            return y.rating.CompareTo(x.rating);
        }
    }
}
