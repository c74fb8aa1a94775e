/*
 * Plays the store screens from Preload through the host's commands: free agents and equipment,
 * jerseys and fields, cash packages, powerups, the paid championship redo and career stats. After
 * each purchase the tests check the screen dump, PlayerPrefs and GameVars. Player seeds a player
 * past the tutorial, who starts with the 2500 credits of a first launch. A store purchase is paid
 * while Unibiller.paysForTest is set and fails without it. At and Click find buttons by their
 * owning script and object in GUI.controls, so repeated labels do not matter.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	// The store jobs, played from Preload through Home and TeamConfig with the host's commands.
	public class StoreTests {
		// A player who has finished the tutorial (Home's play button then leads to TeamConfig) and, unless
		// asked, has seen the upgrade screens' help.
		static Play Player(Action more = null, bool seenHelp = true) {
			return new Play(p => {
				PlayerPrefs.SetInt("STAGE_COMPLETED_0", 1);
				// With seenHelp false, both flags are 0, so each upgrade screen opens with its
				// welcome help.
				PlayerPrefs.SetInt("FIRST_UPGRADE_RETURNER_LAUNCH", seenHelp ? 1 : 0);
				PlayerPrefs.SetInt("FIRST_UPGRADE_BLOCKER_LAUNCH", seenHelp ? 1 : 0);
				more?.Invoke();
			});
		}

		// Buys the package of that price in the open cash popup, the stand-in paying, and closes the popup.
		static void BuyCashPackage(Play p, string price) {
			Unibiller.paysForTest = true;
			p.Do("click " + price, "wait 1", "key escape", "wait 1");
			Unibiller.paysForTest = false;
		}

		static string ToTeam(Play p) { return p.Do("wait 3", "click play", "wait 2"); }

		// The number of the nth button drawn by that script on that object.
		static int At(string owner, int nth = 0) {
			var list = GUI.controls.ToList();
			// Indexes into the whole control list, so the result is the number "click N" expects;
			// ElementAt throws when fewer than nth + 1 such buttons are drawn.
			return list.IndexOf(list.Where(c => c.owner == owner && c.kind == "button").ElementAt(nth));
		}

		static string Click(Play p, string owner, int nth = 0) { return p.Do("click " + At(owner, nth), "wait 1", "screen"); }

		/// <summary>
		/// Looked up again on every read, so it finds the GameVars object in whatever scene is
		/// loaded.
		/// </summary>
		static GameVars Vars { get { return GameObject.Find("GameVars").GetComponent<GameVars>(); } }

		[Fact]
		public void SignFreeAgents() {
			using (var p = Player()) {
				ToTeam(p);
				string s = p.Do("click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("scene: UpgradeReturner", s);
				Assert.Contains("\"  BUY\"", s);
				Assert.Contains("style=no_returner", s);
				foreach (var price in new[] { "$1,700", "$3,500", "$22,500", "$59,800" }) Assert.Contains("button \"" + price + "\"", s);
				s = p.Do("click $59,800", "wait 1", "screen");
				Assert.Contains("label \"MORE CASH REQUIRED\"", s);
				Assert.Equal(2500, PlayerPrefs.GetInt("CREDITS"));
				// After escape closes the refusal, $1,700 signs a returner: 2500 - 1700 leaves
				// $800 on the credit display, and FREEAGENTS is written both locally and to
				// FREEAGENTS_cloud.
				s = p.Do("key escape", "wait 1", "click $1,700", "wait 2", "screen");
				Assert.Contains("button \"SIGNED\"", s);
				Assert.Contains("button \"$800\" style=button (CreditDisplay", s);
				Assert.StartsWith("10001", PlayerPrefs.GetString("FREEAGENTS"));
				Assert.StartsWith("10001", JCloudData.GetString("FREEAGENTS_cloud"));
				s = p.Do("click BACK", "wait 1", "click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("label \"BILL\\nTYMONS\"", s);
				Assert.DoesNotContain("\"  BUY\"", s);
				Assert.Equal("BILL TYMONS", Vars.currentReturner.name);
				// Strength 3 + RIB VEST 3, speed 1 + HYPER VISOR 1, agility 1.
				Assert.Equal(6, Vars.skillsReturner[Equipment.TYPE_STRENGTH]);
				Assert.Equal(1, Vars.skillsReturner[Equipment.TYPE_AGILITY]);
				Assert.Equal(2, Vars.skillsReturner[Equipment.TYPE_SPEED]);
				// $800 is too little for the $7,500 blockers upgrade.
				s = p.Do("click BACK", "wait 1", "click BLOCKERS", "wait 2", "click $7,500", "wait 1", "screen");
				Assert.Contains("scene: UpgradeBlockers", s);
				Assert.Contains("label \"BEASTY\\nBLOCKERS\"", s);
				Assert.Contains("label \"MORE CASH REQUIRED\"", s);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void BuyEquipment() {
			using (var p = Player()) {
				ToTeam(p);
				p.Do("click FREE AGENCY", "wait 2", "screen");
				// Pressing equipment before a returner is signed buys nothing: a second later BUY
				// is still offered, and neither EQUIPPED! nor MORE CASH REQUIRED appears.
				string s = p.Do("click " + At("DisplayEquipment@EquipmentStore"), "wait 0.1", "screen");
				Assert.DoesNotContain("BuyReturnerHint", s);
				s = p.Do("wait 1", "screen");
				Assert.Contains("\"  BUY\"", s);
				Assert.DoesNotContain("EQUIPPED!", s);
				Assert.DoesNotContain("MORE CASH REQUIRED", s);
				p.Do("click $1,700", "wait 2", "click BACK", "wait 1");
				// With the sale flag set, the HARDWARE KIT is halved from $350 to $175. Buying it
				// leaves 800 - 175 = 625, makes EQUIPMENT start with "1111" and clears the flag.
				Vars.enableReturnerEquipmentSale = true;
				s = p.Do("click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("box \"HARDWARE KIT\\n+2 POWER\" style=power image=saleIcon", s);
				Assert.Contains("label \"$350\" style=previousPrice", s);
				Assert.Contains("label \"$175\" style=salePrice", s);
				s = Click(p, "DisplayEquipment@EquipmentStore");
				Assert.Contains("box \"EQUIPPED!\"", s);
				Assert.Equal(800 - 175, PlayerPrefs.GetInt("CREDITS"));
				Assert.StartsWith("1111", PlayerPrefs.GetString("EQUIPMENT"));
				Assert.False(Vars.enableReturnerEquipmentSale);
				s = p.Do("click BACK", "wait 1", "click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("label \"HARDWARE KIT +2\"", s);
				Assert.Contains("box \"47\" style=power", s);
				Assert.Equal(7, Vars.skillsReturner[Equipment.TYPE_STRENGTH]);
				// The second equipment button costs 550, leaving 625 - 550 = 75; pressing it again
				// is refused at 75.
				s = Click(p, "DisplayEquipment@EquipmentStore", 1);
				Assert.Equal(625 - 550, PlayerPrefs.GetInt("CREDITS"));
				s = Click(p, "DisplayEquipment@EquipmentStore", 1);
				Assert.Contains("label \"MORE CASH REQUIRED\"", s);
				Assert.Equal(75, PlayerPrefs.GetInt("CREDITS"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void UpgradeScreenHelp() {
			using (var p = Player(null, false)) {
				ToTeam(p);
				string s = p.Do("click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("WELCOME TO THE RETURNER UPGRADE SCREEN!", s);
				// The first tip press turns to the skills page, and the second closes it. HELP?
				// brings the welcome back, and a return visit shows the HELP? button without
				// opening help by itself.
				s = Click(p, "PopupTip@PopupTip");
				Assert.Contains("AGILITY: Boosts your acceleration", s);
				s = Click(p, "PopupTip@PopupTip");
				Assert.DoesNotContain("style=msg_txt", s);
				s = p.Do("click HELP?", "wait 1", "screen");
				Assert.Contains("WELCOME TO THE RETURNER UPGRADE SCREEN!", s);
				s = p.Do("click BACK", "wait 1", "click FREE AGENCY", "wait 2", "screen");
				Assert.Contains("button \"HELP?\"", s);
				Assert.DoesNotContain("style=msg_txt", s);
				s = p.Do("click BACK", "wait 1", "click BLOCKERS", "wait 2", "screen");
				Assert.Contains("WELCOME TO THE BLOCKER UPGRADE SCREEN!", s);
				Assert.Empty(Engine.errors);
			}
		}

		// Picks the free second item, then buys the third: refused with too little cash, bought with enough.
		static void PickAndBuy(string button, string scene, int fullPrice, bool saleDay, string itemName, string availKey, string currentKey, Func<int> current) {
			// Starts with 3000 credits, below even the halved prices of 3750 and 4750, so the
			// first buy attempt is refused.
			using (var p = Player(() => PlayerPrefs.SetInt("CREDITS", 3000))) {
				ToTeam(p);
				string owner = scene == "Uniforms" ? "UniformConfig@UniformConfig" : "FieldConfig@FieldConfig";
				string s = p.Do("click " + button, "wait 2", "screen");
				Assert.Contains("scene: " + scene, s);
				// Button 1 picks the free second item and makes it current, 1 in both prefs and
				// GameVars; button 2 then shows the third item's name and price.
				s = Click(p, owner, 1);
				Assert.Equal(1, PlayerPrefs.GetInt(currentKey));
				Assert.Equal(1, current());
				s = Click(p, owner, 2);
				Assert.Contains("box \"" + itemName + "\" style=purchaseItemName", s);
				// Sale days halve the price (7500 becomes 3750 on a jersey sale day), and the
				// label's style changes to salePrice.
				int price = saleDay ? fullPrice / 2 : fullPrice;
				Assert.Contains("label \"$" + price.ToString("n0") + "\" style=" + (saleDay ? "salePrice" : "standardPrice"), s);
				s = Click(p, owner, 0);
				Assert.Contains("label \"MORE CASH REQUIRED\"", s);
				Assert.Equal(0, PlayerPrefs.GetInt(availKey));
				// The 4.99 package adds 25,000, so after the item is bought the credits read 3000
				// + 25000 - price, e.g. 28000 - 7500 = 20500 on a full-price day.
				BuyCashPackage(p, "USD 4.99");
				p.Do("screen");
				s = Click(p, owner, 0);
				Assert.Equal(1, PlayerPrefs.GetInt(availKey));
				Assert.Equal(2, PlayerPrefs.GetInt(currentKey));
				Assert.Equal(2, current());
				Assert.Equal(28000 - price, PlayerPrefs.GetInt("CREDITS"));
				Assert.Contains("button \"\" style=selectBoxCurrent image=" + (scene == "Uniforms" ? "uniform2" : "field2"), s);
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void PickAJersey() {
			// Jerseys are on sale on Thursday and fields on Saturday, so the expected price
			// depends on today's day.
			PickAndBuy("JERSEYS", "Uniforms", 7500, DateTime.Now.DayOfWeek == DayOfWeek.Thursday, "THE ILLUSIVE", "UNI_AVAIL_2", "CURRENT_UNI", () => Vars.currentUniform);
		}

		[Fact]
		public void PickAField() {
			PickAndBuy("FIELDS", "Fields", 9500, DateTime.Now.DayOfWeek == DayOfWeek.Saturday, "ELITE FIELD I", "FIELD_AVAIL_2", "CURRENT_ENDZONE", () => Vars.currentEndzone);
		}

		[Fact]
		public void BuyCash() {
			// The test's own inventory sells the last package at 39.99.
			using (var p = Player(() => {
				// Reads the bundled inventory text and writes a copy with "49.99" replaced by
				// "39.99" into the prefs file's folder. Resources.folder then points there, so the
				// store loads the altered inventory.
				string inventory = ((TextAsset)Resources.Load(Unibiller.InventoryResource)).text;
				Resources.folder = Path.GetDirectoryName(PlayerPrefs.FilePath);
				File.WriteAllText(Path.Combine(Resources.folder, Unibiller.InventoryResource), inventory.Replace("\"49.99\"", "\"39.99\""));
			})) {
				ToTeam(p);
				string s = p.Do("click GET CASH", "wait 1", "screen");
				Assert.Contains("label \"GET MORE CASH\"", s);
				foreach (var price in new[] { "39.99", "19.99", "9.99", "4.99", "0.99" }) Assert.Contains("button \"USD " + price + "\" style=button (UnibillPurchase", s);
				foreach (var cash in new[] { "$4,000", "$25,000", "$52,000", "$108,000", "$300,000" }) Assert.Contains("label \"" + cash + "\"", s);
				// Without paysForTest, the 0.99 purchase fails and the credits stay at 2500.
				s = p.Do("click USD 0.99", "wait 1", "screen");
				Assert.Contains("button \"PURCHASE\\nFAILED\"", s);
				Assert.Equal(2500, PlayerPrefs.GetInt("CREDITS"));
				Unibiller.paysForTest = true;
				s = p.Do("wait 4", "click USD 4.99", "wait 2", "screen");
				Assert.Contains("button \"CASH\\nRECEIVED!\"", s);
				// 2500 + 25000 = 27500, and TOTAL_SPENT records the 4.99 as 5 whole dollars.
				Assert.Equal(27500, PlayerPrefs.GetInt("CREDITS"));
				Assert.Equal(5, PlayerPrefs.GetInt("TOTAL_SPENT"));
				Assert.Contains("button \"$27,500\" style=button (CreditDisplay", s);
				s = p.Do("key escape", "wait 1", "screen");
				Assert.DoesNotContain("GET MORE CASH", s);
				// Clicking the credit display reopens the cash popup.
				Assert.Contains("label \"GET MORE CASH\"", p.Do("click $27,500", "wait 1", "screen"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void Powerups() {
			using (var p = Player(() => { PlayerPrefs.SetInt("FIRST_APP_LAUNCH", 1); PlayerPrefs.SetString("FREEAGENTS", "1000100000"); PlayerPrefs.SetInt("totalWins", 20); })) {
				ToTeam(p);
				string s = p.Do("click POWERUPS", "wait 2", "screen");
				foreach (var row in new[] { "CHAMPION'S RING", "LEGEND'S RING", "BOX OFFICE", "2 PT CONVERSION" }) Assert.Contains("box \"" + row + "\"", s);
				foreach (var price in new[] { "0.99", "9.99", "29.99", "1.99" }) Assert.Contains("button \"USD " + price + "\" style=button (DisplayPowerups", s);
				// Unpaid, the 9.99 button stays at BUYING... and powerup 2 is not owned.
				s = p.Do("click USD 9.99", "wait 0.1", "screen");
				Assert.Contains("button \"BUYING...\"", s);
				Assert.False(global::Powerups.isOwned(2));
				Unibiller.paysForTest = true;
				s = p.Do("wait 1", "click USD 0.99", "wait 2", "screen");
				Assert.True(global::Powerups.isOwned(1));
				Assert.Contains("button \"ACTIVATED\" style=OwnedPlayer", s);
				Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_SPENT"));
				// The matchup's nag offers an unowned one (here the highest roll: row 3).
				UnityEngine.Random.source = new Highest();
				s = p.Do("click BACK", "wait 1", "click play", "wait 1", "click ROOKIE", "wait 2", "screen");
				Assert.Contains("box \"2 PT CONVERSION\" style=powerupName (NagPopup", s);
				s = p.Do("click USD 1.99", "wait 2");
				// Buying from the nag marks powerup 4 owned and sets JUST_PURCHASED_NAG, the flag
				// that keeps the matchup from nagging again.
				Assert.True(global::Powerups.isOwned(4));
				Assert.Equal(1, PlayerPrefs.GetInt("JUST_PURCHASED_NAG"));
				Assert.Contains("scene: Matchup", s);
				// The champion's ring starts the team with 10 points.
				UnityEngine.Random.source = new System.Random(1);
				Assert.Contains("scene: Game", p.Do("click " + At("DisplayMatchup@DisplayMatchup"), "wait 2"));
				Assert.Equal("Game", Engine.loadedLevelName);
				Assert.Equal(10, GameObject.Find("ScoreBoard").GetComponent<ScoreBoard>().player1Points);
				Assert.Empty(Engine.errors);
			}
		}

		// Random.Range answers its highest value.
		sealed class Highest : System.Random {
			public override int Next(int minValue, int maxValue) { return maxValue - 1; }
			public override double NextDouble() { return 1; }
		}

		// Bought before (the store counts it) but no longer marked owned here, e.g. after a reset: row 0
		// activates powerup 1 again without a new purchase.
		[Fact]
		public void ABoughtPowerupActivatesItsOwnNumberAgain() {
			using (var p = Player()) {
				ToTeam(p);
				Unibiller.paysForTest = true;
				p.Do("click POWERUPS", "wait 2", "click USD 0.99", "wait 2");
				Assert.True(global::Powerups.isOwned(1));
				// Only the local ownership is cleared while the store still counts the purchase,
				// so the unpaid second click reactivates powerup 1 and leaves powerup 2 alone, and
				// TOTAL_SPENT reads 2.
				PlayerPrefs.SetInt("POWERUP_1", 0);
				Unibiller.paysForTest = false;
				string s = p.Do("wait 1", "click USD 0.99", "wait 2", "screen");
				Assert.True(global::Powerups.isOwned(1));
				Assert.False(global::Powerups.isOwned(2));
				Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_SPENT"));
				Assert.Empty(Engine.errors);
			}
		}

		// A lost championship (forfeited) after the free redo was used: the summary's paid redo.
		[Fact]
		public void ChampionshipRedoPaid() {
			using (var p = Player(() => {
				// Stages 1 and 2 are complete, stage 3 sits at round 3, and used_free_redo_5 is
				// set, so the CAPTAIN summary offers only the paid redo.
				PlayerPrefs.SetInt("FIRST_APP_LAUNCH", 1);
				PlayerPrefs.SetString("FREEAGENTS", "1000100000");
				PlayerPrefs.SetInt("STAGE_COMPLETED_1", 1);
				PlayerPrefs.SetInt("STAGE_COMPLETED_2", 1);
				PlayerPrefs.SetInt("STAGE_CURRENT_ROUND_3", 3);
				PlayerPrefs.SetInt("used_free_redo_5", 1);
			})) {
				ToTeam(p);
				p.Do("click play", "wait 1", "click CAPTAIN", "wait 2");
				p.Do("click " + At("DisplayMatchup@DisplayMatchup"), "wait 2", "click PAUSE", "wait 0.1");
				// Forfeiting through the pause menu ends on GameSummary and drops stage 3 back to
				// round 1.
				Assert.Contains("scene: GameSummary", p.Do("click FORFEIT", "wait 3", "screen"));
				Assert.Equal(1, PlayerPrefs.GetInt("STAGE_CURRENT_ROUND_3"));
				Unibiller.paysForTest = true;
				// The paid redo returns stage 3 to round 3 in both prefs and GameVars and reopens
				// the matchup, and TOTAL_SPENT reads 2.
				string s = p.Do("click USD 0.99", "wait 1");
				Assert.Contains("Unibill: purchase of com.calvefen.pellanokickreturn.redochamp paid", s);
				Assert.Contains("scene: Matchup", s);
				Assert.Equal(3, PlayerPrefs.GetInt("STAGE_CURRENT_ROUND_3"));
				Assert.Equal(3, Vars.currentStage.currentRound);
				Assert.Equal(2, PlayerPrefs.GetInt("TOTAL_SPENT"));
				Assert.Empty(Engine.errors);
			}
		}

		[Fact]
		public void CareerStats() {
			using (var p = Player(() => {
				PlayerPrefs.SetInt("CREDITS", 3000);
				PlayerPrefs.SetInt("totalWins", 3);
				PlayerPrefs.SetInt("totalLosses", 1);
				PlayerPrefs.SetInt("totalPoints", 50);
				PlayerPrefs.SetInt("highestPoints", 21);
				PlayerPrefs.SetInt("totalTds", 7);
			})) {
				ToTeam(p);
				string s = p.Do("click SETTINGS", "wait 1", "click CAREER STATS", "wait 1", "screen");
				Assert.Contains("scene: Stats", s);
				Assert.DoesNotContain("(SceneFader@", s);
				// 3 wins and 1 loss make 4 games and a .750 rate. 50 points over 4 games show as
				// 12.5, 21 is the best game, and 7 touchdowns over 4 games, 1.75, show as 1.8.
				Assert.Contains("box \"4 GAMES\"", s);
				Assert.Contains("WINS: 3                       WIN PCT: .750\\nLOSSES: 1", s);
				Assert.Contains("box \"50\" style=stat", s);
				Assert.Contains("box \"12.5\" style=stat", s);
				Assert.Contains("box \"21\" style=stat", s);
				Assert.Contains("box \"1.8\" style=stat", s);
				// Buying the stats for $3,500 is refused with 3000 credits. The 0.99 package adds
				// 4000, giving 7000, and the purchase then leaves 3500 and stores
				// STATS_PURCHASED_KEY as 1.
				s = p.Do("click $3,500", "wait 1", "screen");
				Assert.Contains("label \"MORE CASH REQUIRED\"", s);
				Assert.Contains("style=PurchaseBox", s);
				BuyCashPackage(p, "USD 0.99");
				s = p.Do("click $3,500", "wait 1", "screen");
				Assert.DoesNotContain("style=PurchaseBox", s);
				Assert.Equal(1, PlayerPrefs.GetInt(LifeTimeStats.STATS_PURCHASED_KEY));
				Assert.Equal(3500, PlayerPrefs.GetInt("CREDITS"));
				Assert.Empty(Engine.errors);
			}
			// Every game won: the rate reads 1.000.
			using (var p = Player(() => PlayerPrefs.SetInt("totalWins", 2))) {
				ToTeam(p);
				// Two wins and no losses print the rate as 1.000 rather than a value with a
				// leading dot.
				Assert.Contains("WIN PCT: 1.000\\n", p.Do("click SETTINGS", "wait 1", "click CAREER STATS", "wait 1", "screen"));
			}
		}
	}
}
