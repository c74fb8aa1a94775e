// Stand-in for the OneSignal push-notification SDK: records each call as a log line; no notification ever arrives.
using System.Collections.Generic;

public static class OneSignal {
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate, bool autoRegister) {
		UnityEngine.Debug.Log("OneSignal: Init " + appId + " " + googleProjectNumber + (autoRegister ? " autoRegister" : string.Empty));
	}

	public static void RegisterForPushNotifications() {
		UnityEngine.Debug.Log("OneSignal: RegisterForPushNotifications");
	}

	public static void SendTag(string tagName, string tagValue) {
		UnityEngine.Debug.Log("OneSignal: SendTag " + tagName + "=" + tagValue);
	}
}
