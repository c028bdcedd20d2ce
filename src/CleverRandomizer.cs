/*
 * Picks the card ids for a pack and arranges a roulette around the best of them, using the player
 * table and the collection from PlayerData. GetCards returns 12 distinct ids drawn mostly from
 * uncollected players; GetRouletteCards takes such a pack and returns 12 ids whose slot at the
 * chosen index holds the pack's highest-rated card.
 */
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

public class CleverRandomizer
{
    private static readonly int PackPlayerCount = 12;
    private static readonly int RoulettePlayerCount = 12;

    public static int[] GetCards()
    {
        Dictionary<int, PlayerData.PlayerStruct> playerData = PlayerData.GetPlayerData();
        List<int> playerCollection = new List<int>(PlayerData.GetCollectedPlayers());


        List<int> possibleCardList = new List<int>(playerData.Count);
        foreach (int cardId in playerData.Keys)
        {
            if (!playerCollection.Contains(cardId))
            {
                possibleCardList.Add(cardId);
            }
        }

        List<int> allCardList = new List<int>(playerData.Keys);
        // Once more than 20% of players are collected, random ids from the whole table join the
        // pool, so collected players can appear again; 50 collected of 200 gives a rate of 0.25
        // and between 5 and 10 extra draws, with duplicates skipped.
        float collectionRate = (float) playerCollection.Count/playerData.Count;
        if (collectionRate > 0.2f)
        {
            int extraCardCount = (int) (UnityEngine.Random.Range(0.1f, 0.2f)*playerCollection.Count);
            for (int i = 0; i < extraCardCount; i++)
            {
                int item = allCardList[UnityEngine.Random.Range(0, allCardList.Count)];

                if (!possibleCardList.Contains(item))
                {
                    possibleCardList.Add(item);
                }
            }
        }

        List<int> randomItemsForPack = new List<int>();
        // With an empty collection, the pack starts with a random one of the 12 highest-rated
        // players.
        if (playerCollection.Count == 0)
        {
            var cardsByRating = new List<int>(playerData.Keys);
            cardsByRating.Sort(new PlayerRatingComparer());

            int topRatedCard = cardsByRating[UnityEngine.Random.Range(0, PackPlayerCount)];
            randomItemsForPack.Add(topRatedCard);
        }

        // Draws repeat until 12 distinct ids are held; a draw already in the pack is discarded.
        while (randomItemsForPack.Count < PackPlayerCount)
        {
            int item = possibleCardList[UnityEngine.Random.Range(0, possibleCardList.Count)];

            if (!randomItemsForPack.Contains(item))
            {
                randomItemsForPack.Add(item);
            }
        }

        return randomItemsForPack.ToArray();
    }

    public static int[] GetRouletteCards(int[] randomCards, out int chosenCardIndex)
    {
        Dictionary<int, PlayerData.PlayerStruct> playerData = PlayerData.GetPlayerData();

        List<int> sortedRandomCards = new List<int>(randomCards);
        sortedRandomCards.Sort(new PlayerRatingComparer());

        var allCardList = new List<int>(playerData.Keys);

        List<int> roulettePlayerCards = new List<int>();
        roulettePlayerCards.Add(sortedRandomCards[0]);

        while (roulettePlayerCards.Count < RoulettePlayerCount)
        {
            int item = allCardList[UnityEngine.Random.Range(0, allCardList.Count)];

            if (!roulettePlayerCards.Contains(item))
            {
                roulettePlayerCards.Add(item);
            }
        }

        chosenCardIndex = UnityEngine.Random.Range(0, RoulettePlayerCount);
        int[] resultArr = new int[RoulettePlayerCount];
        for (int i = 0; i < RoulettePlayerCount; i++)
        {
            // Rotates the list so the best card, placed first, lands at chosenCardIndex: with
            // index 3, slot 3 reads entry (3 - 3 + 12) % 12 = 0, and slot 0 reads entry 9.
            resultArr[i] = roulettePlayerCards[(i - chosenCardIndex + RoulettePlayerCount) % RoulettePlayerCount];
        }

        return resultArr;
    }

    class PlayerRatingComparer : IComparer<int>
    {
        private static readonly Dictionary<int, PlayerData.PlayerStruct> playerData =
            PlayerData.GetPlayerData();

        public int Compare(int x, int y)
        {
            var xValue = playerData[x].rating;
            var yValue = playerData[y].rating;
            // Comparing y to x sorts by descending rating, highest first.
            return yValue.CompareTo(xValue);
        }
    }
}
