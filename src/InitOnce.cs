/*
 * Runs one-time startup on the first Awake of any instance: frame rate, leaving full screen, the
 * random seed, the periodic free currency gift, analytics, Play Games sign-in, and the ad SDK with
 * a rewarded-video listener and a bottom banner. The static wasInit flag makes later instances,
 * such as one in a scene loaded again, skip all of it.
 */
using Assets.Scripts;
using GooglePlayGames;
using Heyzap;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

/// <summary>
/// Provides static functionality which need to be
/// executed once at first scene load.
/// </summary>
public class InitOnce : MonoBehaviour
{
    // Analytics
    public GoogleAnalyticsV4 GoogleAnalyticsPrefab;

    // Fields
    public static bool wasInit = false;
    event HZIncentivizedAd.AdDisplayListener incentivizedDisplayListener;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        DoInit();
    }

    /// <summary>
    /// Does Init process
    /// </summary>
    private void DoInit()
    {
        if (!wasInit)
        {
            wasInit = true;

            Application.targetFrameRate = 60;
            Screen.fullScreen = false;

            Random.InitState((int)DateTime.Now.Ticks);

            ProcessFreeCurrencyGift();

            // Google Analytics
            Analytics.InitializeAnalytics(GoogleAnalyticsPrefab);

            // Leaderboard initialize
            PlayGamesPlatform.DebugLogEnabled = false;
            // Activate makes Play Games the active Social platform, so the sign-in that follows
            // and LeaderboardHelper's Social calls go through it.
            PlayGamesPlatform.Activate();
            LeaderboardHelper.Authenticate();

            // Heyzap init

            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS); //Initialize the SDK
            incentivizedDisplayListener += IncentivizedAdInit_listener;
            HZIncentivizedAd.SetDisplayListener(incentivizedDisplayListener);
            HZIncentivizedAd.Fetch();
            HZInterstitialAd.Fetch();
            HZBannerAd.ShowWithOptions(new HZBannerShowOptions { Position = HZBannerShowOptions.POSITION_BOTTOM });
        }
    }

    private static void ProcessFreeCurrencyGift()
    {
        var lastGiftTimestamp = PlayerPrefsX.GetLong(PrefKeys.LastCurrencyGiftTime, 0);

        // The first launch only records the time, so no gift is given then. Both timestamps are
        // file times in 100-nanosecond units, the same units as TimeSpan.TicksPerHour, so a 13
        // hour gap gives 13.0 and pays CurrencyGiftValue.
        if (lastGiftTimestamp == 0)
        {
            PlayerPrefsX.SetLong(PrefKeys.LastCurrencyGiftTime, DateTime.UtcNow.ToFileTimeUtc());
        }
        else
        {
            var difference = DateTime.UtcNow.ToFileTimeUtc()  - lastGiftTimestamp;
            var differenceInHours = (double)difference / TimeSpan.TicksPerHour;

            if (differenceInHours > 12)
            {
                GameData.RechargeCurrencyValue(GameData.CurrencyGiftValue);
                PlayerPrefsX.SetLong(PrefKeys.LastCurrencyGiftTime, DateTime.UtcNow.ToFileTimeUtc());
            }
        }
    }

    private void IncentivizedAdInit_listener(string state, string tag)
    {
        // A finished rewarded video adds IncentivisedVideoReward, the same amount the video offer
        // in CashDispenserList displays.
        if (state == "incentivized_result_complete")
        {
            GameData.RechargeCurrencyValue(GameData.IncentivisedVideoReward);
        }
    }
}
