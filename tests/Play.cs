using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	// A run of the program from Preload with its own PlayerPrefs file, driven by the host's commands.
	public sealed class Play : IDisposable {
		public readonly string folder = Path.Combine(Path.GetTempPath(), "kickoff-tests-" + Guid.NewGuid().ToString("N"));
		readonly StringWriter output = new StringWriter();
		Session session;
		int read;

		public Play(Action<Play> before = null) {
			Directory.CreateDirectory(folder);
			UnityEngine.Random.source = new System.Random();
			Unibiller.ResetForTests();
			Heyzap.HZIncentivizedAd.ResetForTests();
			Heyzap.HZInterstitialAd.ResetForTests();
			GoogleGPGSAndroid.Instance().ResetForTests();
			Resources.folder = null;
			PlayerPrefs.FilePath = prefsFile;
			before?.Invoke(this);
			PlayerPrefs.Save();
			session = new Session(output, prefsFile);
		}

		// A returning player: past the tutorial, signed out of Google Play, with a returner and $4,000.
		public static void Veteran(Play p) {
			PlayerPrefs.SetInt("FIRST_APP_LAUNCH", 1);
			PlayerPrefs.SetInt("IS_MIGRATED_TO_GAME_ANALYTICS", 1);
			PlayerPrefs.SetInt("STAGE_COMPLETED_0", 1);
			PlayerPrefs.SetInt("SIGNON_STATUS", -1);
			PlayerPrefs.SetString("FREEAGENTS", "1000100000");
			PlayerPrefs.SetInt("CREDITS", 4000);
		}

		public string prefsFile { get { return Path.Combine(folder, "prefs.txt"); } }

		// Runs the commands and returns what the program printed meanwhile.
		public string Do(params string[] commands) {
			foreach (var c in commands) session.Execute(c);
			string all = output.ToString();
			string fresh = all.Substring(read);
			read = all.Length;
			return fresh;
		}

		// Stops this run and starts the program again on the same files; Google Play's records come again from its file.
		public void Restart() {
			session.Dispose();
			GoogleGPGSAndroid.Instance().ResetForTests();
			session = new Session(output, prefsFile);
		}

		public void Dispose() {
			session.Dispose();
			Engine.errors.Clear();
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}
	}
}
