// Stand-in for the Everyplay replay-recording SDK: reports recording supported, keeps whether it records, and logs each call.
using System;

/// <summary>
/// Nothing is recorded or played: PlayLastRecording and ShowWithPath only log, unlike the SDK,
/// which plays or opens the recording.
/// </summary>
public static class Everyplay {
	private static bool recording;

	public static bool IsSupported() {
		return true;
	}

	public static bool IsRecordingSupported() {
		return true;
	}

	/// <summary>True between StartRecording and StopRecording.</summary>
	public static bool IsRecording() {
		return recording;
	}

	public static void SetMaxRecordingMinutesLength(int minutes) {
		Log("SetMaxRecordingMinutesLength " + minutes);
	}

	public static void PlayLastRecording() {
		Log("PlayLastRecording");
	}

	public static void ShowWithPath(string path) {
		Log("ShowWithPath " + path);
	}

	public static void StartRecording() {
		recording = true;
		Log("StartRecording");
	}

	public static void StopRecording() {
		recording = false;
		Log("StopRecording");
	}

	public static void PauseRecording() {
		Log("PauseRecording");
	}

	public static void ResumeRecording() {
		Log("ResumeRecording");
	}

	public static void SetMetadata(string key, object val) {
		Log("SetMetadata " + key + "=" + Convert.ToString(val, System.Globalization.CultureInfo.InvariantCulture));
	}

	private static void Log(string text) {
		UnityEngine.Debug.Log("Everyplay: " + text);
	}
}
