// Stand-in for the Pollfish survey SDK (no survey server here): after init one survey is
// received; the host answers the open survey with AnswerSurvey. Callbacks go, as in the SDK, by
// SendMessage to the object named in SetEventObjectPollfish.
using System;
using UnityEngine;

public static class Pollfish {
	private static string receiver;
	private static bool ready, open;

	public static void SetEventObjectPollfish(string objectName) { receiver = objectName; }

	public static void PollfishInitFunction(int position, int padding, string apiKey, bool debugMode, bool customMode) {
		Console.WriteLine("Pollfish: survey received");
		ready = true;
		Send("surveyReceived");
	}

	public static void ShowPollfish() {
		open = ready;
		Console.WriteLine(open ? "Pollfish: survey open" : "Pollfish: no survey to show");
	}

	public static void HidePollfish() { open = false; }
	public static bool IsOpen() { return open; }

	/// <summary>The host's part: the player answers the open survey.</summary>
	public static void AnswerSurvey() {
		if (!open) {
			Console.WriteLine("Pollfish: no survey is open");
			return;
		}
		open = ready = false;
		Console.WriteLine("Pollfish: survey completed");
		Send("surveyCompleted");
	}

	private static void Send(string message) {
		var target = GameObject.Find(receiver);
		if (target != null) target.SendMessage(message, "");
	}
}
