// A plain stand-in for the analytics service: each screen and event is written as a log line.
using UnityEngine;

public class GoogleAnalytics {

	public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogScreen(string title) {
		Debug.Log("analytics: screen " + title);
	}

	public void LogEvent(string category, string action, string label, long value) {
		Debug.Log("analytics: event " + category + " / " + action);
	}
}
