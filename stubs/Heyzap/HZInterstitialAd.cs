// Stand-in for Heyzap's interstitial ad (Heyzap.HZInterstitialAd): Fetch makes one ad available, Show plays it
// at once, telling the listener "show" then "hide".
namespace Heyzap {
	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState, string adTag);

		static readonly AdUnit unit = new AdUnit("interstitial");

		public static void Fetch() { unit.Fetch(); }

		public static bool IsAvailable() { return unit.available; }

		public static void SetDisplayListener(AdDisplayListener listener) {
			unit.listener = listener == null ? null : state => listener(state, string.Empty);
		}

		public static void Show() {
			if (!unit.Take()) return;
			UnityEngine.Debug.Log("Heyzap: interstitial shown");
			unit.Report("show");
			unit.Report("hide");
		}

		/// <summary>For tests: no ad available, no listener.</summary>
		public static void ResetForTests() { unit.Reset(); }
	}
}
