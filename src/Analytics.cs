/*
 * Holds one shared analytics tracker in a static field and forwards screen views, events and the
 * session stop to it. InitializeAnalytics must run first; until then, and on any platform other
 * than Android, the tracking calls return without doing anything.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Analytics
{   
    private static GoogleAnalyticsV4 GoogleAnalytics;

    /// <summary>
    /// Initializes the analytics.
    /// </summary>
    /// <param name="googleAnalytics">Google analytics prefab.</param>
    public static void InitializeAnalytics(GoogleAnalyticsV4 googleAnalytics)
    {
        // Only the first tracker passed in is kept and started; later calls leave the running
        // session alone.
        if (GoogleAnalytics == null)
        {
            GoogleAnalytics = googleAnalytics;
            GoogleAnalytics.StartSession();    
        }
    }

    /// <summary>
    /// Tracks the scene change.
    /// </summary>
    public static void TrackSceneChange()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (GoogleAnalytics == null)
        {
            return;
        }

        // The screen is logged under the active scene's name, and hits are sent right away instead
        // of waiting for a batch.
        GoogleAnalytics.LogScreen(SceneManager.GetActiveScene().name);
        GoogleAnalytics.DispatchHits();  
    }

    /// <summary>
    /// Tracks the event.
    /// </summary>
    /// <param name="category">Category.</param>
    /// <param name="action">Action.</param>
    /// <param name="label">Label.</param>
    /// <param name="value">Value.</param>
    public static void TrackEvent(string category, string action, string label = null, long? value = null)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (GoogleAnalytics == null)
        {
            return;
        }

        var builder = new EventHitBuilder().SetEventCategory(category).SetEventAction(action);
        // Label and value are optional parts of the hit, so each is set only when supplied;
        // ("store", "intent", "watch_video") sends a label but no value.
        if (label != null)
        {
            builder.SetEventLabel(label);
        }

        if (value != null)
        {
            builder.SetEventValue((long)value);
        }

        GoogleAnalytics.LogEvent(builder);
    }

    /// <summary>
    /// Tracks the quit.
    /// </summary>
    public static void TrackQuit()
    {
        GoogleAnalytics.StopSession();
    }
}
