/*
 * Static game economy and progress: the currency balance is kept in PlayerPrefs, starting at 30
 * when nothing is stored, and every spend or recharge writes the new balance and raises
 * CurrencyValueChanged with it. Score and completion are derived from the PlayerData tables.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts;
using UnityEngine;

public class GameData
{
    public delegate void CurrencyValueDelegate(int value);

    private const int DefaultCurrencyValue = 30;
    public static event CurrencyValueDelegate CurrencyValueChanged;

    public static readonly int SurveyReward = 150;
    public static readonly int IncentivisedVideoReward = 30;
    public static readonly int SpinCurrencyCost = 10;
    public static readonly int CurrencyGiftValue = 30;

    public static int GetScore()
    {
        int result = 0;
        Dictionary<int, PlayerData.PlayerStruct> playerData = PlayerData.GetPlayerData();
        int[] playerCollection = PlayerData.GetCollectedPlayers();
        // Score is the sum of the ratings of collected players; collected ids missing from the
        // player table add nothing.
        foreach (int playerId in playerCollection)
        {
            if (playerData.ContainsKey(playerId))
            {
                result += playerData[playerId].rating;
            }
        }

        return result;
    }

    public static bool IsFinished()
    {
        int totalCount = PlayerData.GetPlayerData().Keys.Count;
        int collectedCount = PlayerData.GetCollectedPlayers().Length;

        // Only counts are compared, so finishing means holding as many collected ids as there are
        // players in the table.
        return totalCount == collectedCount;
    }

    public static int GetCurrencyValue()
    {
        return PlayerPrefs.GetInt(PrefKeys.CurrencyValue, DefaultCurrencyValue);
    }

    public static bool SpendCurrencyValue(int value)
    {
        int currentCurrencyValue = GetCurrencyValue();
        // A spend that cannot be afforded returns false and changes nothing; with 25 held and a
        // cost of 10, the balance becomes 15 and listeners receive 15.
        if (currentCurrencyValue < value)
        {
            return false;
        }

        int spentCurrencyValue = currentCurrencyValue - value;
        PlayerPrefs.SetInt(PrefKeys.CurrencyValue, spentCurrencyValue);
        if (CurrencyValueChanged != null)
        {
            CurrencyValueChanged(spentCurrencyValue);
        }

        return true;
    }

    public static void RechargeCurrencyValue(int value)
    {
        int rechargedCurrencyValue = GetCurrencyValue() + value;
        PlayerPrefs.SetInt(PrefKeys.CurrencyValue, rechargedCurrencyValue);

        if (CurrencyValueChanged != null)
        {
            CurrencyValueChanged(rechargedCurrencyValue);
        }
    }
}
