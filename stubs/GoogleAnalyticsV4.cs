// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV4, EventHitBuilder): no hits leave
// the machine; each call prints one line of what it would send.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {
	public void StartSession() { Console.WriteLine("GoogleAnalyticsV4: session started"); }
	public void StopSession() { Console.WriteLine("GoogleAnalyticsV4: session stopped"); }
	public void LogScreen(string title) { Console.WriteLine("GoogleAnalyticsV4: screen " + title); }
	public void DispatchHits() { Console.WriteLine("GoogleAnalyticsV4: hits dispatched"); }

	public void LogEvent(EventHitBuilder builder) {
		Console.WriteLine("GoogleAnalyticsV4: event " + builder.category + "/" + builder.action
			+ (builder.label != null ? "/" + builder.label : "") + (builder.value != null ? "/" + builder.value : ""));
	}
}

public class EventHitBuilder {
	internal string category, action, label;
	internal long? value;

	public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
	public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
	public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
}
