// Stand-in for the Heyzap ad-mediation SDK (start-up and test suite): records the calls as log lines.
namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_DISABLE_AUTOMATIC_FETCHING = 1 << 0;

		public static void Start(string publisher_id, int options) {
			bool automaticFetching = (options & FLAG_DISABLE_AUTOMATIC_FETCHING) == 0;
			UnityEngine.Debug.Log("Heyzap: Start " + publisher_id + (automaticFetching ? string.Empty : " (automatic fetching off)"));
		}

		public static void ShowMediationTestSuite() {
			UnityEngine.Debug.Log("Heyzap: mediation test suite");
		}
	}
}
