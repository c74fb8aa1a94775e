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

		static readonly AdUnit unit = new AdUnit("rewarded video");

		public static void Fetch() { unit.Fetch(); }

		public static bool IsAvailable() { return unit.available; }

		public static void SetDisplayListener(AdDisplayListener listener) {
			unit.listener = listener == null ? null : state => listener(state, string.Empty);
		}

		public static void Show() {
			if (!unit.Take()) return;
			bool complete = completeNextShow;
			completeNextShow = true;
			UnityEngine.Debug.Log("Heyzap: rewarded video shown, " + (complete ? "completed" : "not completed"));
			unit.Report("show");
			unit.Report(complete ? "incentivized_result_complete" : "incentivized_result_incomplete");
			unit.Report("hide");
		}

		/// <summary>For tests: no ad available, no listener, next show completes.</summary>
		public static void ResetForTests() {
			unit.Reset();
			completeNextShow = true;
		}
	}
}
