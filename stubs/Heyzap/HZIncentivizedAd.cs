// Stand-in for Heyzap's rewarded video (Heyzap.HZIncentivizedAd): Fetch makes one ad available, Show plays it
// at once, telling the listener "show", then the result ("incentivized_result_complete" or "_incomplete"), then "hide".
namespace Heyzap {
	public static class HZIncentivizedAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		/// <summary>
		/// Whether the next shown video counts as watched to the end. A test sets it to false to get
		/// "incentivized_result_incomplete" once; every Show puts it back to true.
		/// </summary>
		public static bool completeNextShow = true;

		private static bool available;
		private static AdDisplayListener listener;

		public static void Fetch() {
			available = true;
			UnityEngine.Debug.Log("Heyzap: rewarded video fetched");
			Report("available");
		}

		public static bool IsAvailable() {
			return available;
		}

		public static void SetDisplayListener(AdDisplayListener listener) {
			HZIncentivizedAd.listener = listener;
		}

		/// <summary>Without an available ad the listener hears "failed"; the ad is used up by showing it.</summary>
		public static void Show() {
			if (!available) {
				UnityEngine.Debug.Log("Heyzap: rewarded video not available");
				Report("failed");
				return;
			}
			available = false;
			bool complete = completeNextShow;
			completeNextShow = true;
			UnityEngine.Debug.Log("Heyzap: rewarded video shown, " + (complete ? "completed" : "not completed"));
			Report("show");
			Report(complete ? "incentivized_result_complete" : "incentivized_result_incomplete");
			Report("hide");
		}

		/// <summary>For tests: no ad available, no listener, next show completes.</summary>
		public static void ResetForTests() {
			available = false;
			listener = null;
			completeNextShow = true;
		}

		private static void Report(string adState) {
			AdDisplayListener current = listener;
			if (current != null) {
				current(adState, string.Empty);
			}
		}
	}
}
