// Stand-in for the Google Play Games Android plugin's types: layout and leaderboard enums, the room, and the native helper interface.
public enum GoogleUILayout {
	Top,
	Center,
	Bottom
}

public enum GoogleLeaderboardTimeSpan {
	Daily,
	Weekly,
	AllTime
}

public enum GoogleLeaderboardCollection {
	Public,
	Social
}

/// <summary>A real-time multiplayer room; the stand-in never has one.</summary>
public class GoogleRoom {
}

/// <summary>The bridge the plugin would call into Android through; the stand-in keeps it but never calls it.</summary>
public interface IGoogleGPGSNativeHelper {
	void CreateInstance(string className, string instanceMethod);
	void Call(string methodName, params object[] args);
	void Call(string methodName, string signature, object arg);
	ReturnType Call<ReturnType>(string methodName, params object[] args);
}
