/*
 * Runs one game session. The constructor starts the redeem server, resets the engine, points
 * PlayerPrefs at a file, subscribes three printers to engine events, registers the scenes and
 * loads Preload, in that order. Execute turns one text command into engine input and frames, and
 * Dispose unsubscribes, saves PlayerPrefs and stops the server. redeemServer is static and read by
 * the Settings builder, so a second Session would replace the first one's server.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using UnityEngine;

namespace Host {
	// One run of the game: the engine started at Preload, driven by the host's commands.
	public sealed class Session : IDisposable {
		readonly TextWriter output;
		/// <summary>
		/// Set by the quit command or when the game closes itself; Program's read loop stops once
		/// it is true.
		/// </summary>
		public bool quit;
		// The redeem-code server stand-in of this run; the Settings scene points TextBoxRedeem at its Url.
		public static RedeemServer redeemServer;

		// The settings: PLAYERPREFS_FILE names the PlayerPrefs file (JCloudData keeps its own beside it).
		public static string DefaultPrefsFile() {
			// An empty variable counts as unset and falls back to the home-folder default.
			string setting = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty(setting)) return setting;
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".kickoff-return", "playerprefs.txt");
		}

		// REDEEM_CODES_FILE names the redeem server's codes file; by default host/redeem-codes.txt, found up from here.
		public static string DefaultCodesFile() {
			string setting = Environment.GetEnvironmentVariable("REDEEM_CODES_FILE");
			if (!string.IsNullOrEmpty(setting)) return setting;
			// Each start folder is walked up through its parents, the current directory first; the
			// first host/redeem-codes.txt found wins, and otherwise a bare relative name is
			// returned.
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent) {
					string file = Path.Combine(d.FullName, "host", "redeem-codes.txt");
					if (File.Exists(file)) return file;
				}
			return "redeem-codes.txt";
		}

		public Session(TextWriter output, string prefsFile = null) {
			this.output = output;
			try {
				// Only HttpListenerException is caught; redeemServer then stays null and the game
				// runs without it.
				redeemServer = RedeemServer.Start(DefaultCodesFile());
			} catch (HttpListenerException e) {
				output.WriteLine("redeem server not started: " + e.Message);
			}
			Engine.Reset();
			PlayerPrefs.FilePath = prefsFile ?? DefaultPrefsFile();
			Engine.onLog += Print;
			Engine.onSceneLoaded += SceneLoaded;
			Engine.onOpenURL += OpenURL;
			Scenes.RegisterAll();
			Engine.LoadScene("Preload");
		}

		void Print(string line) { output.WriteLine(line); }
		void SceneLoaded(string name) { output.WriteLine("scene: " + name); }
		void OpenURL(string url) { output.WriteLine("url: " + url); }

		public void Dispose() {
			Engine.onLog -= Print;
			Engine.onSceneLoaded -= SceneLoaded;
			Engine.onOpenURL -= OpenURL;
			// Saved on dispose, so settings written during the run persist after quit.
			PlayerPrefs.Save();
			redeemServer?.Dispose();
			redeemServer = null;
		}

		/// <summary>
		/// Invariant culture, so "0.5" parses the same in every locale; bad text throws
		/// FormatException, which Execute reports.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public void Execute(string line) {
			// Splits only at the first whitespace, so "click Play now" gives "click" and "Play
			// now".
			string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			string rest = words.Length > 1 ? words[1] : "";
			try {
				switch (words[0].ToLowerInvariant()) {
					case "wait": Engine.Run(Number(rest)); break;
					case "screen": Screen(); break;
					case "click":
						// Text that parses as a whole number clicks by the index the screen
						// command lists, so a button labelled "3" cannot be clicked by its label.
						bool found = int.TryParse(rest, out int n) ? GUI.Click(n) : GUI.Click(rest);
						if (!found) output.WriteLine("no such button: " + rest);
						else Engine.Frame();
						break;
					case "type":
						GUI.Type(rest);
						Engine.Frame();
						break;
					case "key":
						if (rest.Trim().ToLowerInvariant() != "escape") { output.WriteLine("unknown key: " + rest); break; }
						Input.PressKey(KeyCode.Escape);
						Engine.Frame();
						break;
					case "drag": Drag(rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); break;
					case "background": Engine.ApplicationPause(true); break;
					case "foreground": Engine.ApplicationPause(false); break;
					case "quit": quit = true; break;
					default: output.WriteLine("unknown command: " + words[0]); break;
				}
			} catch (FormatException) {
				output.WriteLine("bad arguments: " + line);
			}
			// Checked after every command, including failed ones, so a game-initiated quit ends
			// the loop.
			if (Engine.quitRequested && !quit) {
				output.WriteLine("quit: the game closed itself");
				quit = true;
			}
		}

		void Screen() {
			var controls = GUI.controls;
			output.WriteLine("screen " + Engine.loadedLevelName + ": " + controls.Count + " controls");
			for (int i = 0; i < controls.Count; i++) output.WriteLine(i + ". " + controls[i]);
		}

		// Press on the field at (x1, z1), move to (x2, z2) over a few frames, release.
		void Drag(string[] a) {
			// Exactly four numbers, x1 z1 x2 z2; any other count is reported as bad arguments.
			if (a.Length != 4) throw new FormatException();
			var cam = Camera.main;
			if (cam == null) { output.WriteLine("no camera in this scene"); return; }
			Vector3 from = new Vector3(Number(a[0]), 0, Number(a[1])), to = new Vector3(Number(a[2]), 0, Number(a[3]));
			Input.PointerDown(cam.WorldToScreenPoint(from));
			Engine.Frame();
			const int steps = 15;
			for (int i = 1; i <= steps; i++) {
				// The fraction runs from 1/15 to 1, so the last move lands exactly on the target;
				// a drag takes 17 frames in all.
				Input.PointerMove(cam.WorldToScreenPoint(from + (to - from) * ((float)i / steps)));
				Engine.Frame();
			}
			Input.PointerUp();
			Engine.Frame();
		}
	}
}
