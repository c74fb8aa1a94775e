// Stand-in for Heyzap's ad units, shared by the rewarded video and the interstitial: Fetch makes one
// ad available, and showing it uses it up; the listener hears each state.
using System;

namespace Heyzap {
	internal sealed class AdUnit {
		readonly string kind;
		internal bool available;
		internal Action<string> listener;

		internal AdUnit(string kind) { this.kind = kind; }

		internal void Fetch() {
			available = true;
			UnityEngine.Debug.Log("Heyzap: " + kind + " fetched");
			Report("available");
		}

		// Without an available ad the listener hears "failed"; otherwise the ad is used up.
		internal bool Take() {
			if (!available) {
				UnityEngine.Debug.Log("Heyzap: " + kind + " not available");
				Report("failed");
				return false;
			}
			available = false;
			return true;
		}

		internal void Reset() {
			available = false;
			listener = null;
		}

		internal void Report(string adState) { listener?.Invoke(adState); }
	}
}
