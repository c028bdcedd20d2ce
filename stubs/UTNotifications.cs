// Stand-in for the UTNotifications plug-in (the phone's notification service is not rebuilt):
// scheduled notifications are kept by id, and the host taps one with Tap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UTNotifications {
	public class ReceivedNotification {
		public readonly string title, text;
		public readonly int id;
		public ReceivedNotification(string title, string text, int id) { this.title = title; this.text = text; this.id = id; }
	}

	public class Manager {
		public static Manager Instance { get; } = new Manager();
		public event Action<ReceivedNotification> OnNotificationClicked;
		private readonly Dictionary<int, ReceivedNotification> scheduled = new Dictionary<int, ReceivedNotification>();

		public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false) { return true; }

		public void CancelAllNotifications() {
			scheduled.Clear();
			Console.WriteLine("UTNotifications: all notifications cancelled");
		}

		public void ScheduleNotificationRepeating(int triggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1) {
			scheduled[id] = new ReceivedNotification(title, text, id);
			Console.WriteLine("UTNotifications: \"" + title + "\" id " + id + " in " + triggerInSeconds + " s, then every " + intervalSeconds + " s");
		}

		/// <summary>The host's part: the player taps the scheduled notification.</summary>
		public void Tap() {
			var notification = scheduled.Values.FirstOrDefault();
			if (notification == null) {
				Console.WriteLine("UTNotifications: nothing is scheduled");
			} else if (OnNotificationClicked != null) {
				OnNotificationClicked(notification);
			}
		}
	}
}
