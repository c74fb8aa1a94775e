/*
 * Seeds PlayerPrefs inside a Play scope, builds FreeAgents, Equipment and MyPrefs directly, and
 * checks what they read back. The checks cover ownership by character position in a stored mask,
 * which free-agent ids count as a returner, and which MyPrefs writes also reach JCloudData.
 */
using UnityEngine;
using Xunit;

namespace Tests {
	// The members mended in the build issue, through the game's own classes.
	public class RulesTests {
		[Fact]
		public void OwnershipIsReadFromTheStoredMasks() {
			using (new Play()) {
				// A position is owned when its character is '1': "00001000" owns only 4, and 20,
				// past the end of the mask, reads as not owned.
				PlayerPrefs.SetString(FreeAgents.FREEAGENTS_KEY, "00001000");
				PlayerPrefs.SetString(Equipment.EQUIPMENT_KEY, "0100");
				var agents = new FreeAgents();
				var equipment = new Equipment();
				Assert.True(agents.OwnsFreeAgentAtPos(4));
				Assert.False(agents.OwnsFreeAgentAtPos(0));
				Assert.False(agents.OwnsFreeAgentAtPos(20));
				Assert.True(equipment.OwnsEquipmentAtPos(1));
				Assert.False(equipment.OwnsEquipmentAtPos(0));
				Assert.Equal(new[] { "BEASTY BLOCKERS" }, Names(agents.GetOwnedFreeAgentItems()));
			}
		}

		static string[] Names(UnityScript.Lang.Array items) {
			var names = new string[items.length];
			// Each element comes back untyped from the UnityScript array and is cast to
			// FreeAgentItem to read its name.
			for (int i = 0; i < items.length; i++) names[i] = ((FreeAgentItem)items[i]).name;
			return names;
		}

		[Theory]
		[InlineData("", false)]
		[InlineData("00001111", false)]
		[InlineData("00100000", true)]
		[InlineData("1000", true)]
		public void OnlyIdsZeroToThreeCountAsAReturner(string mask, bool exists) {
			using (new Play()) {
				PlayerPrefs.SetString(FreeAgents.FREEAGENTS_KEY, mask);
				// "00100000" sets id 2 and "1000" sets id 0, so both count; "00001111" sets only
				// ids 4 to 7, and the empty mask sets none.
				Assert.Equal(exists, FreeAgents.ReternerExists());
			}
		}

		[Fact]
		public void UnflaggedPrefsStayLocalAndFlaggedOnesReachTheCloud() {
			using (new Play()) {
				MyPrefs.SetString("LOCAL_ONLY", "a");
				MyPrefs.SetInt("LOCAL_INT", 3);
				MyPrefs.SetString("BACKED_UP", "b", true);
				Assert.Equal("a", MyPrefs.GetString("LOCAL_ONLY"));
				Assert.Equal(3, MyPrefs.GetInt("LOCAL_INT"));
				Assert.Equal("", JCloudData.GetString("LOCAL_ONLY_cloud"));
				// Passing true reads the cloud copy, which holds 0 here because only the flagged
				// SetString reached the cloud.
				Assert.Equal(0, MyPrefs.GetInt("LOCAL_INT", true));
				Assert.Equal("b", MyPrefs.GetString("BACKED_UP", true));
			}
		}
	}
}
