// Stand-in for the Google Play Games Android plugin (GoogleGPGSAndroid): sign-in, best scores per leaderboard and
// achievements are kept in memory; the show calls print what is kept; multiplayer and cloud saves only log.
using System.Collections.Generic;
using System.Linq;

public class GoogleGPGSAndroid {
	private static GoogleGPGSAndroid instance;
	private static readonly object gate = new object();

	private readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	private readonly HashSet<string> unlockedAchievements = new HashSet<string>();
	private readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
	private IGoogleGPGSNativeHelper nativeHelper;
	private bool signedIn;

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
		get { return bestScores; }
	}

	/// <summary>Ids of the achievements unlocked.</summary>
	public IReadOnlyCollection<string> UnlockedAchievements {
		get { return unlockedAchievements; }
	}

	/// <summary>Steps added per incremental achievement id (summed over IncrementAchievement calls).</summary>
	public IReadOnlyDictionary<string, int> AchievementSteps {
		get { return achievementSteps; }
	}

	/// <summary>The helper handed over by the game; kept, never called (it needs Android).</summary>
	public IGoogleGPGSNativeHelper NativeHelper {
		get { return nativeHelper; }
	}

	/// <summary>For tests: signed out, nothing kept.</summary>
	public void ResetForTests() {
		signedIn = false;
		bestScores.Clear();
		unlockedAchievements.Clear();
		achievementSteps.Clear();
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
		string list = bestScores.Count == 0 ? "none" : string.Join(", ", bestScores.OrderBy(pair => pair.Key).Select(pair => pair.Key + "=" + pair.Value));
		Log("leaderboards: " + list);
	}

	public void ShowLeaderboard(string leaderboardId) {
		if (!CheckSignedIn("leaderboard")) {
			return;
		}
		string score = leaderboardId != null && bestScores.TryGetValue(leaderboardId, out long best) ? best.ToString() : "no score";
		Log("leaderboard " + leaderboardId + ": " + score);
	}

	public void ShowAchievements() {
		if (!CheckSignedIn("achievements")) {
			return;
		}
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
		if (!bestScores.TryGetValue(leaderboardId, out long best) || score > best) {
			bestScores[leaderboardId] = score;
		}
		Log("SubmitScore " + leaderboardId + " " + score);
	}

	public void UnlockAchievement(string achievementId) {
		if (!CheckSignedIn("achievement " + achievementId) || achievementId == null) {
			return;
		}
		unlockedAchievements.Add(achievementId);
		Log("UnlockAchievement " + achievementId);
	}

	public void IncrementAchievement(string achievementId, int numSteps) {
		if (!CheckSignedIn("achievement " + achievementId) || achievementId == null) {
			return;
		}
		achievementSteps.TryGetValue(achievementId, out int steps);
		achievementSteps[achievementId] = steps + numSteps;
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

	private static int Length(byte[] data) {
		return data == null ? 0 : data.Length;
	}

	private static void Log(string text) {
		UnityEngine.Debug.Log("Google Play Games: " + text);
	}
}
