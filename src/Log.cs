using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named events logged since the last clear, which quest tasks count, and messages shown to the
/// player on the scene's messanger.
/// </summary>
public static class Log {
	public enum LogType {
		Positive
	}

	public static Dictionary<string, int> events = new Dictionary<string, int>();

	public static void LogEvent(string name) {
		int c;
		events.TryGetValue(name, out c);
		events[name] = c + 1;
	}

	public static void ClearEvents() {
		events.Clear();
	}

	/// <summary>
	/// Gains are shown in lime, the colour the scripts give them.
	/// </summary>
	public static void Next(string message, LogType type) {
		GameObject.Find("messanger").GetComponent<messanger>().SetText("<color=lime>" + message + "</color>");
	}
}
