/*
 * A single, lazily created wrapper that forwards Google Play Games calls to
 * GoogleGPGSAndroid.Instance(). These calls cover sign-in, leaderboards, achievements,
 * invitations, real-time rooms and messages, and cloud or saved games. Creating the wrapper
 * installs a nested native helper on that Android layer. The helper builds a Java object through a
 * static factory method, then invokes methods on it by name, or by an exact JNI signature. Several
 * overloads fill in defaults before forwarding: forceReload false, allowAutomatch true, a null
 * room id, or a single recipient wrapped in a list.
 */
using UnityEngine;
using System.Collections.Generic;

// An example class showing how to call the master and full Google GPGS Android plugin directly.
public class GoogleGPGS {
	
	#region Singleton-ish instance creation
	
	// Make it a singleton (we don't need more than 1 instance at a time)
	private static GoogleGPGS _instance = null;
	/// <summary>
	/// The constructor is private and runs only once through Instance(), so the native helper is
	/// set once per run.
	/// </summary>
	private GoogleGPGS() { 
		GoogleGPGSAndroid.Instance().SetNativeHelper( new GoogleGPGSNativeHelper() );
	}
	
	/// <summary>
	/// The first call builds the wrapper and installs the helper; every later call returns that
	/// same object.
	/// </summary>
	public static GoogleGPGS Instance() {
		if (_instance == null) {
			_instance = new GoogleGPGS();
		}
		return _instance;
	}
	#endregion Singleton-ish instance creation
	
	#region calling into Android plugin
	public void Init (string appId, string clientId, GoogleUILayout welcomeBalloonPlacement, bool showInGameBalloon, bool autoHandleInvitations, bool debugMode) {
		GoogleGPGSAndroid.Instance().Init( appId, welcomeBalloonPlacement, showInGameBalloon, autoHandleInvitations, debugMode);
	}
	
	public void Login() {
		GoogleGPGSAndroid.Instance().Login();
	}
	
	public void Logout() {
		GoogleGPGSAndroid.Instance().Logout();
	}
	
	public void LoadLeaderboardMetadata( string leaderboardId ) {
		// This overload passes forceReload as false; use the two-argument form to request a
		// reload.
		GoogleGPGSAndroid.Instance().LoadLeaderboardMetadata( leaderboardId, false );
	}
	
	public void LoadLeaderboardMetadata( string leaderboardId, bool forceReload ) {
		GoogleGPGSAndroid.Instance().LoadLeaderboardMetadata( leaderboardId, forceReload );
	}
	
	public void LoadLeaderboardScores( string leaderboardId, GoogleLeaderboardTimeSpan span, int maxResults, GoogleLeaderboardCollection leaderboardCollection, bool forceReload ) {
		GoogleGPGSAndroid.Instance().LoadLeaderboardScores( leaderboardId, span, maxResults, leaderboardCollection, forceReload );
	}
	
	public void LoadCurrentPlayerLeaderboardScore( string leaderboardId, GoogleLeaderboardTimeSpan span, GoogleLeaderboardCollection leaderboardCollection ) {
		GoogleGPGSAndroid.Instance().LoadCurrentPlayerLeaderboardScore( leaderboardId, span, leaderboardCollection );
	}
	
	public void LoadAchievements() {
		// Same default as the one-argument leaderboard load: forceReload is false.
		GoogleGPGSAndroid.Instance().LoadAchievements( false );
	}
	
	public void LoadAchievements( bool forceReload ) {
		GoogleGPGSAndroid.Instance().LoadAchievements( forceReload );
	}
	
	public void ShowAllLeaderboards() {
		GoogleGPGSAndroid.Instance().ShowAllLeaderboards();
	}
	
	public void ShowLeaderboard( string leaderboardId ) {
		GoogleGPGSAndroid.Instance().ShowLeaderboard( leaderboardId );
	}
	
	public void ShowAchievements() {
		GoogleGPGSAndroid.Instance().ShowAchievements();
	}
	
	public bool IsUserLoggedIn() {
		return GoogleGPGSAndroid.Instance().IsUserLoggedIn();
	}
	
	public void SubmitScore( string leaderboardId, long score ) {
		GoogleGPGSAndroid.Instance().SubmitScore( leaderboardId, score );
	}
	
	public void UnlockAchievement( string achievementId ) {
		GoogleGPGSAndroid.Instance().UnlockAchievement( achievementId );
	}
	
	public void IncrementAchievement( string achievementId, int numSteps ) {
		GoogleGPGSAndroid.Instance ().IncrementAchievement( achievementId, numSteps );
	}
	
	public void AcceptInvitation( string invitationId ) {
		GoogleGPGSAndroid.Instance ().AcceptInvitation( invitationId );	
	}
	
	public void DeclineInvitation( string invitationId ) {
		GoogleGPGSAndroid.Instance ().DeclineInvitation( invitationId );
	}
	
	public void ShowInvitationInbox() {
		GoogleGPGSAndroid.Instance().ShowInvitationInbox();
	}
	
	public void StartQuickGame( int minAutoMatchPlayers, int maxAutoMatchPlayers, int variant ) {
		GoogleGPGSAndroid.Instance().StartQuickGame( minAutoMatchPlayers, maxAutoMatchPlayers, variant );
	}
	
	public void InvitePlayersToRoom( int minOtherPlayers, int maxOtherPlayers ) {
		// This overload allows automatching by passing true for allowAutomatch.
		GoogleGPGSAndroid.Instance().InvitePlayersToRoom( minOtherPlayers, maxOtherPlayers, true );
	}
	
	public void InvitePlayersToRoom( int minOtherPlayers, int maxOtherPlayers, bool allowAutomatch ) {
		GoogleGPGSAndroid.Instance().InvitePlayersToRoom( minOtherPlayers, maxOtherPlayers, allowAutomatch );
	}
	
	public void LeaveRoom( string roomId ) {
		GoogleGPGSAndroid.Instance().LeaveRoom( roomId );	
	}
	 
	public void BroadcastReliableMessage( string roomId, byte[] messageData ) {
		GoogleGPGSAndroid.Instance().BroadcastReliableMessage( roomId, messageData );
	}
	
	public void SendReliableMessage( string roomId, string recipientParticipantId, byte[] messageData ) {
		GoogleGPGSAndroid.Instance().SendReliableMessage( roomId, recipientParticipantId, messageData );
	}
	
	public void BroadcastUnreliableMessage( string roomId, byte[] messageData ) {
		GoogleGPGSAndroid.Instance().BroadcastUnreliableMessage( roomId, messageData );
	}
	
	public void SendUnreliableMessage( string roomId, string recipientParticipantId, byte[] messageData ) {
		// The single recipient is wrapped in a one-element list so that it goes through the same
		// plugin call as the multi-recipient overload.
		GoogleGPGSAndroid.Instance().SendUnreliableMessage( roomId, new List<string>{recipientParticipantId}, messageData );
	}
	
	public void SendUnreliableMessage( string roomId, List<string> recipientParticipantIds, byte[] messageData ) {
		GoogleGPGSAndroid.Instance().SendUnreliableMessage( roomId, recipientParticipantIds, messageData );
	}
	
	public GoogleRoom GetRoom( string roomId ) {
		return GoogleGPGSAndroid.Instance().GetRoom( roomId );
	}
	
	public GoogleRoom GetCurrentRoom() {
		// This passes null as the room id and relies on how GoogleGPGSAndroid handles a null id to
		// find the current room.
		return GoogleGPGSAndroid.Instance().GetRoom( null );
	}

	public string GetSelfParticipantId() {
		// Like GetCurrentRoom, this passes a null room id.
		return GoogleGPGSAndroid.Instance().GetSelfParticipantId( null );
	}
	
	public string GetSelfParticipantId( string roomId ) {
		return GoogleGPGSAndroid.Instance().GetSelfParticipantId( roomId );
	}
	
	/// <summary>
	/// stateKey selects the cloud slot. The same key must be used with LoadDataFromCloud and
	/// ResolveCloudSaveConflict.
	/// </summary>
	public void SaveDataToCloud( int stateKey, byte[] data, bool offlineSave ) {
		GoogleGPGSAndroid.Instance().SaveDataToCloud( stateKey, data, offlineSave );	
	}
	
	public void LoadDataFromCloud( int stateKey ) {
		GoogleGPGSAndroid.Instance().LoadDataFromCloud( stateKey );
	}
	
	/// <summary>
	/// resolvedVersion and data are passed through unchanged; choosing the winning data is left to
	/// the caller.
	/// </summary>
	public void ResolveCloudSaveConflict( int stateKey, string resolvedVersion, byte[] data) {
		GoogleGPGSAndroid.Instance().ResolveCloudSaveConflict( stateKey, resolvedVersion, data );
	}
	
	public void ShowSavedGames() {
		GoogleGPGSAndroid.Instance().ShowSavedGames();
	}
	
	public void SaveGame( byte[] gameData, byte[] coverImageData, string description ) {
		GoogleGPGSAndroid.Instance().SaveGame( gameData, coverImageData, description );
	}
	#endregion calling into Android plugin
	
	#region Sample native helper
	// This is a sample native helper class that demonstrates how to 
	// use the GoogleGPGSNativeHelper properly.
	// It implements IGoogleGPGSNativeHelper and defines a method called CreateInstance
	// that creates the native Android object reference.
	// This allows the plugin to call back to the native plugin (Android)
	
	private class GoogleGPGSNativeHelper : IGoogleGPGSNativeHelper {
		
		public GoogleGPGSNativeHelper() : base () {
		}

		#region private vars
		/// <summary>
		/// This stays null until CreateInstance runs, so any Call made before then throws a
		/// NullReferenceException.
		/// </summary>
		private UnityEngine.AndroidJavaObject _plugin;
		#endregion private vars
		
		#region internal methods
		/// <summary>
		/// This loads the Java class by its name, then calls its static method instanceMethod to
		/// get the object that every later Call uses.
		/// </summary>
		public void CreateInstance( string className, string instanceMethod ) {
			UnityEngine.AndroidJavaClass pluginClass = new UnityEngine.AndroidJavaClass( className );
			_plugin = pluginClass.CallStatic<UnityEngine.AndroidJavaObject>( instanceMethod );
		}
		/// <summary>
		/// AndroidJavaObject picks the Java method by its name and the runtime types of args; any
		/// return value is ignored.
		/// </summary>
		public void Call( string methodName, params object[] args ) {
			_plugin.Call( methodName, args );
		}
		/// <summary>
		/// Used when the Java method must be picked by an exact JNI signature rather than by
		/// argument types; the returned object is discarded. The argument array and the returned
		/// local reference are deleted, so repeated calls don't fill the JNI local reference table.
		/// </summary>
		public void Call( string methodName, string signature, object arg ) {
			// The method is looked up on the plugin's class using the exact signature given.
			// Because it is invoked with CallObjectMethod, the signature should take one argument
			// and return an object.
			System.IntPtr pluginMethod = UnityEngine.AndroidJNI.GetMethodID( _plugin.GetRawClass(), methodName, signature );
			object[] args = new object[]{ arg };
			UnityEngine.jvalue[] jniArgs = UnityEngine.AndroidJNIHelper.CreateJNIArgArray( args );
			System.IntPtr result = UnityEngine.AndroidJNI.CallObjectMethod( _plugin.GetRawObject(), pluginMethod, jniArgs );
			// These cleanups must come after the call, because jniArgs and result are still in use
			// until CallObjectMethod returns.
			UnityEngine.AndroidJNIHelper.DeleteJNIArgArray( args, jniArgs );
			UnityEngine.AndroidJNI.DeleteLocalRef( result );
		}
		/// <summary>
		/// ReturnType must be a type that AndroidJavaObject.Call can convert the Java return value
		/// into.
		/// </summary>
		public ReturnType Call<ReturnType>( string methodName, params object[] args ) {
			return _plugin.Call<ReturnType>( methodName, args );	
		}
		#endregion internal methods
	}
	#endregion Sample native helper
}
