// Stand-in for the Flurry analytics SDK: records each call as a log line.
using System;

public class FlurryAnalytics {
	private static readonly FlurryAnalytics instance = new FlurryAnalytics();

	private FlurryAnalytics() {
	}

	public static FlurryAnalytics Instance() {
		return instance;
	}

	public void LogEvent(string eventId) {
		UnityEngine.Debug.Log("Flurry: LogEvent " + eventId);
	}

	public void LogEvent(string eventId, string[] parameters, bool timed) {
		string list = parameters == null ? string.Empty : string.Join(", ", parameters);
		UnityEngine.Debug.Log("Flurry: LogEvent " + eventId + " [" + list + "]" + (timed ? " timed" : string.Empty));
	}
}
