/*
 * Builds the Settings and Credits scenes. Here every control gets the full-screen group
 * settingsScreen as its area and is placed by its own box rect. Settings lays out two columns, x
 * 0.05 and x 0.52, each 0.43 wide, in rows that start at y 0.14. The redeem field gets the URL of
 * this run's redeem server only when that server was started.
 */
using UnityEngine;

namespace Host {
	// Settings (reached from the team screen) and Credits (reached from Settings).
	static partial class Scenes {
		// The whole screen as a group; the control's own box says where it sits.
		static readonly Rect settingsScreen = R(0, 0, 1, 1);

		static void BuildSettings() {
			Title("SETTINGS");
			// The columns run from 0.05 to 0.48 and from 0.52 to 0.95, leaving a 0.04 gap and 0.05
			// margins; rows step 0.08 (0.14, 0.22, 0.30 and so on).
			Add<SoundToggle>(Obj("SoundToggle"), t => { t.area = settingsScreen; t.box = R(0.05f, 0.14f, 0.43f, 0.07f); });
			Add<SoundToggle>(Obj("MusicToggle"), t => { t.musicToggle = true; t.area = settingsScreen; t.box = R(0.52f, 0.14f, 0.43f, 0.07f); });
			Add<ReplayToggle>(Obj("ReplayToggle"), t => { t.area = settingsScreen; t.box = R(0.05f, 0.22f, 0.43f, 0.07f); });
			Add<PopupGenericTip>(Obj("PopupTip"), t => {
				t.area = settingsScreen;
				t.box = settingsScreen;
				t.msgBox = R(0.05f, 0.2f, 0.9f, 0.5f);
				t.msgTxtBox = R(0.1f, 0.25f, 0.8f, 0.4f);
				// Two tip messages, shown as PopupGenericTip pages them.
				t.msgTxt = new[] {
					"REPLAYS ARE ON!\n\nYOUR RETURNS ARE RECORDED WHILE YOU PLAY.",
					"WATCH AND SHARE THEM FROM THE REPLAYS BUTTON ON THE HOME SCREEN."
				};
			});
			Add<ButtonGPSignon>(Obj("ButtonGPSignon"), b => { b.area = settingsScreen; b.box = R(0.05f, 0.30f, 0.9f, 0.07f); });
			Add<ButtonRestorePurchases>(Obj("ButtonRestorePurchases"), b => { b.txt = "RESTORE PURCHASES"; b.area = settingsScreen; b.box = R(0.05f, 0.38f, 0.9f, 0.07f); });
			Add<ButtonRateApp>(Obj("ButtonRateApp"), b => { b.area = settingsScreen; b.box = R(0.05f, 0.46f, 0.43f, 0.07f); });
			Add<ButtonStats>(Obj("ButtonStats"), b => { b.txt = "CAREER STATS"; b.scene = "Stats"; b.area = settingsScreen; b.box = R(0.52f, 0.46f, 0.43f, 0.07f); });
			// CREDITS uses the generic button, with its own id and the Credits scene.
			Add<ButtonGeneric>(Obj("ButtonCredits"), b => { b.txt = "CREDITS"; b.buttonId = "CREDITS_BUTTON"; b.scene = "Credits"; b.area = settingsScreen; b.box = R(0.05f, 0.54f, 0.43f, 0.07f); });
			Add<ButtonResetGame>(Obj("ButtonResetGame"), b => { b.txt = "RESET GAME"; b.area = settingsScreen; b.box = R(0.52f, 0.54f, 0.43f, 0.07f); });
			Add<TextBoxRedeem>(Obj("TextBoxRedeem"), t => {
				t.label = "REDEEM CODE:";
				t.txt = "";
				t.area = settingsScreen;
				t.box = R(0.05f, 0.66f, 0.9f, 0.07f);
				t.resultMsgBox = R(0.05f, 0.74f, 0.9f, 0.1f);
				// Without a running server, serverUrl1 keeps whatever TextBoxRedeem sets by
				// default.
				if (Session.redeemServer != null) t.serverUrl1 = Session.redeemServer.Url;
			});
			Back("TeamConfig");
		}

		// Three hidden buttons (no text; their blank icons are named) in the corners: the ad test suite, an
		// interstitial (request, then show), and the ten-point opponent switch.
		static void BuildCredits() {
			Title("CREDITS");
			Add<BoxCredits>(Obj("BoxCredits"), b => { b.area = settingsScreen; b.box = R(0.05f, 0.12f, 0.9f, 0.75f); });
			// The three buttons sit at the top-left, top-right and lower-right, each 0.1 by 0.05
			// of the screen.
			Add<ButtonTestAds>(Obj("ButtonTestAds"), b => { b.txt = ""; b.icon = Icon("hidden_test_suite"); b.testSuite = true; b.area = settingsScreen; b.box = R(0, 0, 0.1f, 0.05f); });
			Add<ButtonTestAds>(Obj("ButtonTestAds"), b => { b.txt = ""; b.icon = Icon("hidden_test_interstitial"); b.testInt = true; b.area = settingsScreen; b.box = R(0.9f, 0, 0.1f, 0.05f); });
			Add<ButtonTestAds>(Obj("ButtonTestAds"), b => { b.txt = ""; b.icon = Icon("hidden_ten_point"); b.tenPt = true; b.area = settingsScreen; b.box = R(0.9f, 0.88f, 0.1f, 0.05f); });
			Back("Settings");
		}
	}
}
