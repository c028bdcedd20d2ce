/*
 * Keeps one persistent instance that sets up local notifications, clears pending ones at start,
 * and schedules a daily cash reminder whenever the app is paused.
 */
using UnityEngine;
using UTNotifications;

public class NotificationsController : MonoBehaviour {

	private static readonly int HOUR = 60 * 60;
	private static readonly int CASH_AVAILABLE_NOTIFICATION_ID = 1;

	private static bool isInitialized;

	private void Awake() {
		if (isInitialized) {
			// A later copy from another scene load destroys itself, so the click handler is
			// subscribed only once.
			DestroyObject(gameObject);
		} else {
			isInitialized = true;
			DontDestroyOnLoad(gameObject);

			Manager.Instance.OnNotificationClicked += Instance_OnNotificationClicked;
			Manager.Instance.Initialize(false, 0, false);

			Manager.Instance.CancelAllNotifications();
		}
	}

	void OnApplicationPause(bool pauseStatus) {
		if (!GameData.IsFinished()) {
			// The first reminder fires after 86400 seconds (24 hours), then it repeats every 24
			// hours.
			Manager.Instance.ScheduleNotificationRepeating(HOUR * 24, HOUR * 24, "You've earned some cash!", "It's time to spin the wheel.", CASH_AVAILABLE_NOTIFICATION_ID, null, "default", -1);
		}
	}	

	void Instance_OnNotificationClicked (ReceivedNotification notification) {
		Analytics.TrackEvent("notification", "clicked", "24_hour");
	}
}
