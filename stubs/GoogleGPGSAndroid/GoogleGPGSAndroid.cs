// Stand-in for the Google Play Games Android plugin (GoogleGPGSAndroid): sign-in is kept in memory; best scores per
// leaderboard, unlocked achievements and achievement steps are kept for the player between starts, in a JSON file
// beside PlayerPrefs' file; the show calls print what is kept; multiplayer and cloud saves only log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public class GoogleGPGSAndroid {
	private static GoogleGPGSAndroid instance;
	private static readonly object gate = new object();

	private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	private readonly HashSet<string> unlockedAchievements = new HashSet<string>();
	private readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
	private IGoogleGPGSNativeHelper nativeHelper;
	private bool signedIn;
	private string loadedPath;
	private bool loaded;

	// The records as the file keeps them.
	private class Records {
		public Dictionary<string, long> Scores { get; set; }
		public List<string> Achievements { get; set; }
		public Dictionary<string, int> Steps { get; set; }
	}

	private GoogleGPGSAndroid() {
	}

	public static GoogleGPGSAndroid Instance() {
		lock (gate) {
			if (instance == null) {
				instance = new GoogleGPGSAndroid();
			}
			return instance;
		}
	}

	/// <summary>Best score submitted per leaderboard id.</summary>
	public IReadOnlyDictionary<string, long> Scores {
		get { EnsureLoaded(); return bestScores; }
	}

	/// <summary>Ids of the achievements unlocked.</summary>
	public IReadOnlyCollection<string> UnlockedAchievements {
		get { EnsureLoaded(); return unlockedAchievements; }
	}

	/// <summary>Steps added per incremental achievement id (summed over IncrementAchievement calls).</summary>
	public IReadOnlyDictionary<string, int> AchievementSteps {
		get { EnsureLoaded(); return achievementSteps; }
	}

	/// <summary>The helper handed over by the game; kept, never called (it needs Android).</summary>
	public IGoogleGPGSNativeHelper NativeHelper {
		get { return nativeHelper; }
	}

	/// <summary>For tests, as at a new start: signed out, the records read again from the file when next needed.</summary>
	public void ResetForTests() {
		signedIn = false;
		loaded = false;
	}

	public void SetNativeHelper(IGoogleGPGSNativeHelper nativeHelper) {
		this.nativeHelper = nativeHelper;
	}

	public void Init(string appId, GoogleUILayout welcomeBalloonPlacement, bool showInGameBalloon, bool autoHandleInvitations, bool debugMode) {
		Log("Init " + appId);
	}

	public void Login() {
		signedIn = true;
		Log("signed in");
	}

	public void Logout() {
		signedIn = false;
		Log("signed out");
	}

	public bool IsUserLoggedIn() {
		return signedIn;
	}

	public void LoadLeaderboardMetadata(string leaderboardId, bool forceReload) {
		Log("LoadLeaderboardMetadata " + leaderboardId);
	}

	public void LoadLeaderboardScores(string leaderboardId, GoogleLeaderboardTimeSpan span, int maxResults, GoogleLeaderboardCollection leaderboardCollection, bool forceReload) {
		Log("LoadLeaderboardScores " + leaderboardId + " " + span + " " + maxResults + " " + leaderboardCollection);
	}

	public void LoadCurrentPlayerLeaderboardScore(string leaderboardId, GoogleLeaderboardTimeSpan span, GoogleLeaderboardCollection leaderboardCollection) {
		Log("LoadCurrentPlayerLeaderboardScore " + leaderboardId + " " + span + " " + leaderboardCollection);
	}

	public void LoadAchievements(bool forceReload) {
		Log("LoadAchievements");
	}

	public void ShowAllLeaderboards() {
		if (!CheckSignedIn("leaderboards")) {
			return;
		}
		EnsureLoaded();
		string list = bestScores.Count == 0 ? "none" : string.Join(", ", bestScores.OrderBy(pair => pair.Key).Select(pair => pair.Key + "=" + pair.Value));
		Log("leaderboards: " + list);
	}

	public void ShowLeaderboard(string leaderboardId) {
		if (!CheckSignedIn("leaderboard")) {
			return;
		}
		EnsureLoaded();
		string score = leaderboardId != null && bestScores.TryGetValue(leaderboardId, out long best) ? best.ToString() : "no score";
		Log("leaderboard " + leaderboardId + ": " + score);
	}

	public void ShowAchievements() {
		if (!CheckSignedIn("achievements")) {
			return;
		}
		EnsureLoaded();
		List<string> parts = new List<string>();
		foreach (string id in unlockedAchievements.Union(achievementSteps.Keys).OrderBy(id => id)) {
			string part = id;
			if (unlockedAchievements.Contains(id)) {
				part += " unlocked";
			}
			if (achievementSteps.TryGetValue(id, out int steps)) {
				part += " " + steps + " steps";
			}
			parts.Add(part);
		}
		Log("achievements: " + (parts.Count == 0 ? "none" : string.Join(", ", parts)));
	}

	/// <summary>Kept only while signed in; a lower score than the best one kept is ignored.</summary>
	public void SubmitScore(string leaderboardId, long score) {
		if (!CheckSignedIn("score " + score + " for " + leaderboardId) || leaderboardId == null) {
			return;
		}
		EnsureLoaded();
		// A single all-time best is kept per leaderboard id. Google Play Games services ranks
		// daily, weekly and all-time scores, public and social, separately, and the span and
		// collection given to the load calls are ignored here.
		if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best) {
			bestScores[leaderboardId] = score;
			Save();
		}
		Log("SubmitScore " + leaderboardId + " " + score);
	}

	public void UnlockAchievement(string achievementId) {
		if (!CheckSignedIn("achievement " + achievementId) || achievementId == null) {
			return;
		}
		EnsureLoaded();
		if (unlockedAchievements.Add(achievementId)) {
			Save();
		}
		Log("UnlockAchievement " + achievementId);
	}

	public void IncrementAchievement(string achievementId, int numSteps) {
		if (!CheckSignedIn("achievement " + achievementId) || achievementId == null) {
			return;
		}
		EnsureLoaded();
		achievementSteps.TryGetValue(achievementId, out int steps);
		// Steps here keep adding up with no total, and no achievement is ever unlocked by them.
		// Google Play Games services caps an incremental achievement at its total steps and
		// unlocks it once that total is reached.
		achievementSteps[achievementId] = steps + numSteps;
		Save();
		Log("IncrementAchievement " + achievementId + " " + numSteps);
	}

	public void AcceptInvitation(string invitationId) {
		Log("AcceptInvitation " + invitationId);
	}

	public void DeclineInvitation(string invitationId) {
		Log("DeclineInvitation " + invitationId);
	}

	public void ShowInvitationInbox() {
		Log("ShowInvitationInbox");
	}

	public void StartQuickGame(int minAutoMatchPlayers, int maxAutoMatchPlayers, int variant) {
		Log("StartQuickGame " + minAutoMatchPlayers + "-" + maxAutoMatchPlayers + " variant " + variant);
	}

	public void InvitePlayersToRoom(int minOtherPlayers, int maxOtherPlayers, bool allowAutomatch) {
		Log("InvitePlayersToRoom " + minOtherPlayers + "-" + maxOtherPlayers + (allowAutomatch ? " automatch" : string.Empty));
	}

	public void LeaveRoom(string roomId) {
		Log("LeaveRoom " + roomId);
	}

	public void BroadcastReliableMessage(string roomId, byte[] messageData) {
		Log("BroadcastReliableMessage " + roomId + " " + Length(messageData) + " bytes");
	}

	public void SendReliableMessage(string roomId, string recipientParticipantId, byte[] messageData) {
		Log("SendReliableMessage " + roomId + " to " + recipientParticipantId + " " + Length(messageData) + " bytes");
	}

	public void BroadcastUnreliableMessage(string roomId, byte[] messageData) {
		Log("BroadcastUnreliableMessage " + roomId + " " + Length(messageData) + " bytes");
	}

	public void SendUnreliableMessage(string roomId, List<string> recipientParticipantIds, byte[] messageData) {
		string recipients = recipientParticipantIds == null ? string.Empty : string.Join(",", recipientParticipantIds);
		Log("SendUnreliableMessage " + roomId + " to " + recipients + " " + Length(messageData) + " bytes");
	}

	/// <summary>There are no rooms here: always null.</summary>
	public GoogleRoom GetRoom(string roomId) {
		Log("GetRoom " + roomId + ": no room");
		return null;
	}

	/// <summary>There are no rooms here: always null.</summary>
	public string GetSelfParticipantId(string roomId) {
		Log("GetSelfParticipantId " + roomId + ": no room");
		return null;
	}

	public void SaveDataToCloud(int stateKey, byte[] data, bool offlineSave) {
		Log("SaveDataToCloud " + stateKey + " " + Length(data) + " bytes");
	}

	public void LoadDataFromCloud(int stateKey) {
		Log("LoadDataFromCloud " + stateKey);
	}

	public void ResolveCloudSaveConflict(int stateKey, string resolvedVersion, byte[] data) {
		Log("ResolveCloudSaveConflict " + stateKey + " " + resolvedVersion + " " + Length(data) + " bytes");
	}

	public void ShowSavedGames() {
		Log("ShowSavedGames");
	}

	public void SaveGame(byte[] gameData, byte[] coverImageData, string description) {
		Log("SaveGame " + description + " " + Length(gameData) + " bytes");
	}

	private bool CheckSignedIn(string what) {
		if (signedIn) {
			return true;
		}
		Log("not signed in, " + what + " ignored");
		return false;
	}

	/// <summary>PlayerPrefs' file path plus ".googleplay"; null when PlayerPrefs has no file (kept in memory only).</summary>
	private static string FilePath {
		get {
			string prefs = UnityEngine.PlayerPrefs.FilePath;
			return string.IsNullOrEmpty(prefs) ? null : prefs + ".googleplay";
		}
	}

	// Reads the records on first use, and again whenever PlayerPrefs points at another file.
	private void EnsureLoaded() {
		string path = FilePath;
		if (loaded && path == loadedPath) {
			return;
		}
		bestScores.Clear();
		unlockedAchievements.Clear();
		achievementSteps.Clear();
		loadedPath = path;
		loaded = true;
		if (path == null || !File.Exists(path)) {
			return;
		}
		try {
			Records records = JsonSerializer.Deserialize<Records>(File.ReadAllText(path));
			foreach (KeyValuePair<string, long> pair in records?.Scores ?? new Dictionary<string, long>()) {
				bestScores[pair.Key] = pair.Value;
			}
			unlockedAchievements.UnionWith(records?.Achievements ?? new List<string>());
			foreach (KeyValuePair<string, int> pair in records?.Steps ?? new Dictionary<string, int>()) {
				achievementSteps[pair.Key] = pair.Value;
			}
		} catch (Exception e) when (e is JsonException || e is IOException || e is UnauthorizedAccessException) {
			Log("ignoring unreadable file " + path + ": " + e.Message);
		}
	}

	private void Save() {
		if (loadedPath == null) {
			return;
		}
		try {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
			Records records = new Records { Scores = bestScores, Achievements = unlockedAchievements.ToList(), Steps = achievementSteps };
			File.WriteAllText(loadedPath, JsonSerializer.Serialize(records, new JsonSerializerOptions { WriteIndented = true }));
		} catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) {
			Log("save failed: " + e.Message);
		}
	}

	private static int Length(byte[] data) {
		return data == null ? 0 : data.Length;
	}

	private static void Log(string text) {
		UnityEngine.Debug.Log("Google Play Games: " + text);
	}
}
