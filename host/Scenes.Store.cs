/*
 * Builds the store screens in code. Each Build method makes named objects with Obj and attaches
 * components through Add, which fills empty art fields with blank placeholders before the setter
 * lambda runs; the setters then assign layout rects and links between components. Upgrade serves
 * both the returner and the blockers screens, which differ only in labels, the frame component and
 * the isReturner flags. Some objects are built before others that point at them: the skill-bar
 * template goes into both player panels, and the store's DisplayFreeAgents goes into both
 * equipment panels. Set assigns fields by name through reflection, so PurchasePanel and the stats
 * rows can share layout code.
 */
using System.Linq;
using UnityEngine;

namespace Host {
	// The store scenes: the two upgrade screens (free agents and equipment), powerups, jerseys,
	// fields and career stats. The cash popup is the kept PopupBuyCashBox from LoadingApp.
	static partial class Scenes {
		static void BuildUpgradeReturner() { Upgrade(true); }

		static void BuildUpgradeBlockers() { Upgrade(false); }

		// One upgrade screen: the free agents for sale and the current player's panel (each FreeAgents +
		// DisplayFreeAgents + Equipment), the equipment for sale and the owned equipment (Equipment +
		// DisplayEquipment), the hints, the help popup, the labels and the cash.
		static void Upgrade(bool returner) {
			Title(returner ? "RETURNER" : "BLOCKERS");
			var bar = SkillBar();
			// The store list's DisplayFreeAgents is kept so that both equipment panels below can
			// point displayFreeAgents at it. The current-player panel on the next line is built
			// from the same bar template, and its returned component is not kept.
			var list = FreeAgentsPanel("FreeAgentsStore", true, returner, R(0.5f, 0.5f, 1, 1), bar);
			FreeAgentsPanel("CurrentPlayer", false, returner, R(0.5f, 0.25f, 1, 0.3f), bar);
			// Two passes: the store equipment first, then the owned equipment. Each pass takes its
			// object name and its area from inStore.
			foreach (bool inStore in new[] { true, false }) {
				var equipment = Obj(inStore ? "EquipmentStore" : "OwnedEquipment");
				Add<Equipment>(equipment);
				// Add runs this lambda at once, and a C# foreach gives each pass its own inStore,
				// so each panel captures the value of its own pass.
				Add<DisplayEquipment>(equipment, e => {
					e.isInStore = inStore;
					e.isReturner = returner;
					e.displayFreeAgents = list;
					e.area = inStore ? R(0.5f, 0.5f, 1, 1) : R(0.5f, 0.25f, 1, 0.3f);
					e.box = R(0.85f, 0.5f, 0.3f, 0.9f);
					e.equipmentBox = R(0.02f, 0.7f, 0, 0.05f);
					e.rowMargin = 4;
				});
			}
			Add<BuyReturnerHint>(Obj("BuyReturnerHint"), h => { h.area = R(0.85f, 0.42f, 0.3f, 0.07f); h.box = R(0.5f, 0.5f, 1, 1); });
			Add<PopupTip>(Obj("PopupTip"), t => {
				t.isReturner = returner;
				t.area = R(0.5f, 0.5f, 1, 1);
				t.box = R(0.5f, 0.5f, 1, 1);
				t.msgBox = R(0.5f, 0.5f, 0.9f, 0.6f);
				t.msgTxtBox = R(0.5f, 0.5f, 0.8f, 0.5f);
				t.helpButtonBox = R(0.88f, 0.95f, 0.2f, 0.06f);
			});
			// The current player's frame: on the returner screen it pulses until a returner is signed.
			if (returner) Add<BoxBackgroundUpgradeReturner>(Obj("BoxBackgroundUpgradeReturner"), b => { b.text = "CURRENT RETURNER"; b.area = R(0.5f, 0.25f, 1, 0.3f); b.box = R(0.5f, 0.5f, 1, 1); });
			else Add<BoxBackground>(Obj("BoxBackground"), b => { b.text = "CURRENT BLOCKING CREW"; b.area = R(0.5f, 0.25f, 1, 0.3f); b.box = R(0.5f, 0.5f, 1, 1); });
			// On the blockers screen this is a second object named "BoxBackground", so looking it
			// up by name cannot tell the two frames apart.
			Add<BoxBackground>(Obj("BoxBackground"), b => { b.text = "EQUIPPED"; b.area = R(0.85f, 0.25f, 0.3f, 0.3f); b.box = R(0.5f, 0.5f, 1, 1); });
			Add<LabelPlayer>(Obj("LabelPlayer"), l => { l.txt = returner ? "FREE AGENT RETURNERS" : "FREE AGENT BLOCKING CREWS"; l.area = R(0.5f, 0.4f, 1, 0.04f); l.box = R(0.5f, 0.5f, 1, 1); });
			Add<LabelEquipmentStoreItem>(Obj("LabelEquipmentStoreItem"), l => { l.txt = returner ? "RETURNER EQUIPMENT" : "BLOCKER EQUIPMENT"; l.area = R(0.5f, 0.67f, 1, 0.04f); l.box = R(0.5f, 0.5f, 1, 1); });
			Cash();
			Add<SaleIcon>(Obj("SaleIcon"), s => { s.area = R(0.1f, 0.7f, 0.1f, 0.05f); s.box = R(0.5f, 0.5f, 1, 1); });
			Back("TeamConfig");
		}

		// The template of the skill bars that a current player's panel instantiates.
		static GameObject SkillBar() {
			// A template made through Engine.NewTemplate and not placed in the scene. Both player
			// panels receive it as skillBarPrefab.
			var bar = Template("BarGraphSkill");
			Add<BarGraphSkill>(bar, b => {
				b.area = R(0.62f, 0.42f, 0.1f, 0.3f);
				b.areaNonRotated = R(0.62f, 0.1f, 0.1f, 0.3f);
				b.box = R(0.5f, 0.5f, 0.8f, 0.9f);
			});
			return bar;
		}

		// FreeAgents + DisplayFreeAgents + Equipment: the free agents for sale, or (not in the store) the
		// current player's panel, which also sets GameVars' skills and current returner.
		static DisplayFreeAgents FreeAgentsPanel(string name, bool inStore, bool returner, Rect area, GameObject bar) {
			// Each panel gets its own object, with Equipment, FreeAgents and DisplayFreeAgents
			// added in that order.
			var agents = Obj(name);
			Add<Equipment>(agents);
			Add<FreeAgents>(agents);
			// Add returns the component that the lambda configured, so the caller gets the
			// DisplayFreeAgents.
			return Add<DisplayFreeAgents>(agents, f => {
				f.isInStore = inStore;
				f.isReturner = returner;
				f.area = area;
				f.box = R(0.5f, 0.5f, 1, 1);
				f.freeAgentBox = R(0.02f, 0.42f, 0, 0.07f);
				f.rowMargin = 4;
				f.playerNameBox = R(0.2f, 0.3f, 0.4f, 0.4f);
				f.playerAttrBox = R(0.2f, 0.75f, 0.4f, 0.3f);
				f.playerSkillsBox = R(0.7f, 0.5f, 0.5f, 0.9f);
				f.noReturnerBox = R(0.3f, 0.5f, 0.6f, 0.9f);
				f.skillBarPrefab = bar;
			});
		}

		// The cash balance, a button that opens the kept cash popup; the scene's GameVars copy shows it.
		static void Cash() {
			Add<CreditDisplay>(Obj("CreditDisplay"), c => {
				c.area = R(0.8f, 0.05f, 0.4f, 0.08f);
				c.creditsBox = R(0.5f, 0.5f, 1, 1);
				// GameObject.Find returns null when no active object has this name. In that case
				// popupBuyCashBox stays null.
				c.popupBuyCashBox = GameObject.Find("PopupBuyCashBox");
			});
			SceneGameVars();
		}

		static void BuildPowerups() {
			Title("POWERUPS");
			var powerups = Obj("Powerups");
			Add<Powerups>(powerups);
			Add<DisplayPowerups>(powerups, d => {
				// Four blank textures, named in the order given.
				d.icons = Blank<Texture>("ring_champion", "ring_legend", "box_office", "two_point");
				d.area = R(0.5f, 0.5f, 1, 1);
				d.box = R(0.5f, 0.5f, 1, 1);
				d.powerupBox = R(0.02f, 0.2f, 0, 0.16f);
				d.rowMargin = 6;
			});
			Cash();
			Back("TeamConfig");
		}

		// The purchase panel's rects, shared by the jersey and field pickers.
		static void PurchasePanel(MonoBehaviour p) {
			// PurchasePanel assigns twelve fields by name. Both UniformConfig and FieldConfig must
			// declare every one of them as a public field of type Rect, or Set throws.
			Set(p, "area", R(0.5f, 0.5f, 1, 1));
			Set(p, "box", R(0.5f, 0.5f, 1, 1));
			Set(p, "currentBox", R(0.3f, 0.3f, 0.4f, 0.3f));
			Set(p, "currentNameBox", R(0.75f, 0.3f, 0.4f, 0.1f));
			Set(p, "purchaseArea", R(0.5f, 0.5f, 1, 1));
			Set(p, "purchaseBox", R(0.5f, 0.5f, 0.9f, 0.7f));
			Set(p, "purchaseItemBox", R(0.5f, 0.35f, 0.4f, 0.25f));
			Set(p, "purchaseItemNameBox", R(0.5f, 0.2f, 0.8f, 0.08f));
			Set(p, "purchaseItemDescBox", R(0.5f, 0.55f, 0.8f, 0.15f));
			Set(p, "purchaseButton", R(0.5f, 0.7f, 0.5f, 0.08f));
			Set(p, "cancelButton", R(0.5f, 0.8f, 0.4f, 0.06f));
			Set(p, "closeBox", R(0.5f, 0.5f, 1, 1));
		}

		static LabelScreenTitle TitleLabel(string txt) {
			Title(txt);
			// This finds the label object that Title has just created under that name.
			return GameObject.Find("LabelScreenTitle").GetComponent<LabelScreenTitle>();
		}

		static void BuildUniforms() {
			var title = TitleLabel("JERSEYS");
			Add<UniformConfig>(Obj("UniformConfig"), u => {
				// This runs inside the setter, after Placeholders. The lines that follow can
				// therefore override anything PurchasePanel set.
				PurchasePanel(u);
				u.labelScreenTitle = title;
				// Range(0, 9) gives "uniform0" through "uniform8", so nine textures. The fields
				// below use Range(0, 10), which gives ten textures, "field0" through "field9".
				u.uniforms = Blank<Texture2D>(Enumerable.Range(0, 9).Select(i => "uniform" + i).ToArray());
				u.selectBox = R(0.2f, 0.55f, 0.2f, 0.12f);
			});
			Back("TeamConfig");
		}

		static void BuildFields() {
			var title = TitleLabel("FIELDS");
			Add<FieldConfig>(Obj("FieldConfig"), f => {
				PurchasePanel(f);
				f.labelScreenTitle = title;
				f.fields = Blank<Texture2D>(Enumerable.Range(0, 10).Select(i => "field" + i).ToArray());
				f.fieldBg = new Texture2D { name = "fieldBg" };
				f.currentEndzoneBox = R(0.3f, 0.3f, 0.4f, 0.1f);
				f.purchaseItemEndzoneBox = R(0.5f, 0.35f, 0.4f, 0.08f);
				f.selectBox = R(0.06f, 0.6f, 0.1f, 0.1f);
			});
			Back("TeamConfig");
		}

		static void BuildStats() {
			Title("CAREER STATS");
			Add<LifeTimeStats>(Obj("LifeTimeStats"), s => {
				s.area = R(0.5f, 0.2f, 1, 0.3f);
				s.areaMid = R(0.5f, 0.65f, 1, 0.6f);
				s.areaMidGames = R(0.5f, 0.8f, 1, 0.3f);
				s.wonOrLostBox = R(0.5f, 0.2f, 1, 0.2f);
				s.descBG = R(0.5f, 0.5f, 1, 0.2f);
				s.descBox = R(0.5f, 0.5f, 1, 0.2f);
				s.purchaseBox = R(0.5f, 0.5f, 0.9f, 0.8f);
				s.purchaseButtonBox = R(0.5f, 0.75f, 0.5f, 0.12f);
				s.columnNamesBgBox = R(0.5f, 0.05f, 1, 0.08f);
				s.columnNamesTotalLblBox = R(0.5f, 0.05f, 0.15f, 0.08f);
				s.columnNamesAvgLblBox = R(0.7f, 0.05f, 0.15f, 0.08f);
				s.columnNamesHighLblBox = R(0.9f, 0.05f, 0.15f, 0.08f);
				// Each of the seven rows gets four rects: a label, a total, an average and a high.
				// For example, "tds" is i = 2, so y = 0.17 + 2 × 0.12 = 0.41, and that y goes into
				// tdsLblBox, tdsBox, tdsAvgBox and tdsHighBox. The last row, "safety", ends at y =
				// 0.89.
				string[] rows = { "points", "attempts", "tds", "midfields", "decent", "poor", "safety" };
				for (int i = 0; i < rows.Length; i++) {
					float y = 0.17f + i * 0.12f;
					Set(s, rows[i] + "LblBox", R(0.2f, y, 0.35f, 0.1f));
					Set(s, rows[i] + "Box", R(0.5f, y, 0.15f, 0.1f));
					Set(s, rows[i] + "AvgBox", R(0.7f, y, 0.15f, 0.1f));
					Set(s, rows[i] + "HighBox", R(0.9f, y, 0.15f, 0.1f));
				}
			});
			Back("Settings");
		}

		/// <summary>
		/// GetField(string) finds only public fields. A name the type lacks gives null, and the
		/// call then throws NullReferenceException. A value whose type does not fit the field makes
		/// SetValue throw ArgumentException.
		/// </summary>
		static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }
	}
}
