// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): records each event as a log line.
using System.Globalization;

namespace GameAnalyticsSDK {
	public class GA_Resource {
		public enum GAResourceFlowType {
			GAResourceFlowTypeSource = 1,
			GAResourceFlowTypeSink = 2
		}
	}

	public class GA_Progression {
		public enum GAProgressionStatus {
			GAProgressionStatusStart = 1,
			GAProgressionStatusComplete = 2,
			GAProgressionStatusFail = 3
		}
	}

	public class GA_Error {
		public enum GAErrorSeverity {
			GAErrorSeverityWarning = 3,
			GAErrorSeverityError = 4
		}
	}

	public static class GA_Wrapper {
		public static void SetBuild(string build) {
			GameAnalytics.Log("SetBuild " + build);
		}
	}

	public static class GameAnalytics {
		/// <summary>
		/// Nothing is sent, unlike the SDK, which reports the event to the GameAnalytics service;
		/// the receipt and signature appear only as their lengths.
		/// </summary>
		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature) {
			Log("NewBusinessEventGooglePlay " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType
				+ " receipt=" + (string.IsNullOrEmpty(receipt) ? "none" : receipt.Length + " chars")
				+ " signature=" + (string.IsNullOrEmpty(signature) ? "none" : signature.Length + " chars"));
		}

		public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) {
			string flow = flowType == GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource ? "Source" : "Sink";
			Log("NewResourceEvent " + flow + " " + currency + " " + Number(amount) + " " + itemType + " " + itemId);
		}

		public static void NewProgressionEvent(GA_Progression.GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03, int score) {
			string status = progressionStatus.ToString().Replace("GAProgressionStatus", string.Empty);
			Log("NewProgressionEvent " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " " + score);
		}

		public static void NewDesignEvent(string eventName, float eventValue) {
			Log("NewDesignEvent " + eventName + " " + Number(eventValue));
		}

		public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message) {
			string level = severity == GA_Error.GAErrorSeverity.GAErrorSeverityError ? "Error" : "Warning";
			Log("NewErrorEvent " + level + " " + message);
		}

		internal static void Log(string text) {
			UnityEngine.Debug.Log("GameAnalytics: " + text);
		}

		private static string Number(float value) {
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
