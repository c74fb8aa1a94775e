// Stand-in for Heyzap's interstitial ad (Heyzap.HZInterstitialAd): Fetch makes one ad available, Show plays it
// at once, telling the listener "show" then "hide".
namespace Heyzap {
	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		private static bool available;
		private static AdDisplayListener listener;

		public static void Fetch() {
			available = true;
			UnityEngine.Debug.Log("Heyzap: interstitial fetched");
			Report("available");
		}

		public static bool IsAvailable() {
			return available;
		}

		public static void SetDisplayListener(AdDisplayListener listener) {
			HZInterstitialAd.listener = listener;
		}

		/// <summary>Without an available ad the listener hears "failed"; the ad is used up by showing it.</summary>
		public static void Show() {
			if (!available) {
				UnityEngine.Debug.Log("Heyzap: interstitial not available");
				Report("failed");
				return;
			}
			available = false;
			UnityEngine.Debug.Log("Heyzap: interstitial shown");
			Report("show");
			Report("hide");
		}

		/// <summary>For tests: no ad available, no listener.</summary>
		public static void ResetForTests() {
			available = false;
			listener = null;
		}

		private static void Report(string adState) {
			AdDisplayListener current = listener;
			if (current != null) {
				current(adState, string.Empty);
			}
		}
	}
}
