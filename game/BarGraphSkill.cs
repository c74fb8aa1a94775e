/*
 * Draws one skill bar as an IMGUI widget: a vertical bar of skill plus equipment, a rotated label
 * showing the skill part, and a small box with the total just above the bar's top. Start turns the
 * configured fractions into bar rectangles on a 150-point scale; OnGUI picks a skin from the type
 * string, converts the rectangles to screen pixels each frame and draws the total box unrotated
 * and the bars rotated by 270 degrees.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class BarGraphSkill : MonoBehaviour
{
	public GUISkin guiSkinPower;
	public GUISkin guiSkinSpeed;
	public GUISkin guiSkinAgility;
	public GUISkin guiSkinSize;
	public Rect area;
	private Rect areaNormalized;
	public Rect areaNonRotated;
	private Rect areaNonRotatedNormalized;
	public Rect box;
	private Rect skillBox;
	private Rect equipBox;
	private Rect totalBox;
	private Rect skillBoxNorm;
	private Rect equipBoxNorm;
	private Rect totalBoxNorm;
	private Vector2 pivotPoint;
	public string type;
	public float skillValue;
	public float equipmentValue;
	private float skillHeight;

	public virtual void Start()
	{
		areaNormalized = NormalizeForRotated(area);
		areaNonRotatedNormalized = Utils.Normalize(areaNonRotated);
		// Bar heights are (value + 10) / 150 of box.height; with skill 50 and equipment 40 the
		// full bar is 100/150, about 0.67 of the box, and the total box sits 0.04 above its top.
		totalBox = new Rect(box.x, box.y + box.height - ((equipmentValue + skillValue + 10) / 150 * box.height) - 0.04f, box.width + 0.03f, 0.04f);
		skillBox = new Rect(box.x, box.y, box.width, (((skillValue + 10) / 150 * box.height)));
		equipBox = new Rect(box.x, box.y, box.width, (((equipmentValue + skillValue + 10) / 150 * box.height)));
		// When the full bar would pass 0.9 of the box, both values are halved in the height
		// formula; skill 80 and equipment 60 give 150/150 = 1, so 80/150, about 0.53, is used
		// instead.
		if (((equipmentValue + skillValue + 10) / 150f) > 0.9f)
		{
			totalBox = new Rect(box.x, box.y + box.height - ((equipmentValue * 0.5f + skillValue * 0.5f + 10) / 150 * box.height) - 0.04f, box.width + 0.03f, 0.04f);
			skillBox = new Rect(box.x, box.y, box.width + 0.015f, (((skillValue * 0.5f + 10) / 150 * box.height)));
			equipBox = new Rect(box.x, box.y, box.width + 0.015f, (((equipmentValue * 0.5f + skillValue * 0.5f + 10) / 150 * box.height)));
		}
		totalBoxNorm = Utils.Normalize(totalBox);
		equipBoxNorm = NormalizeForRotated(equipBox);
		skillBoxNorm = NormalizeForRotated(skillBox);
	}

	public virtual void Update()
	{
	}

	public virtual void OnGUI()
	{
		// An unmatched type leaves whatever skin GUI.skin already held.
		if (type == "POWER")
		{
			GUI.skin = guiSkinPower;
		}
		else
		{
			if (type == "SPEED")
			{
				GUI.skin = guiSkinSpeed;
			}
			else
			{
				if (type == "AGILITY")
				{
					GUI.skin = guiSkinAgility;
				}
				else
				{
					if (type == "SIZE")
					{
						GUI.skin = guiSkinSize;
					}
				}
			}
		}
		GUI.depth = 998;
		// Recomputed every frame so the pixel rectangles follow the current screen size.
		areaNonRotatedNormalized = Utils.Normalize(areaNonRotated);
		areaNormalized = NormalizeForRotated(area);
		totalBoxNorm = Utils.Normalize(totalBox);
		skillBoxNorm = NormalizeForRotated(skillBox);
		equipBoxNorm = NormalizeForRotated(equipBox);
		GUI.BeginGroup(areaNonRotatedNormalized);
		GUI.Box(totalBoxNorm, (skillValue + equipmentValue) + string.Empty, "SkillTotal");
		GUI.EndGroup();
		GUI.BeginGroup(areaNormalized);
		pivotPoint = new Vector2(skillBox.x, skillBox.y);
		GUIUtility.RotateAroundPivot(270, pivotPoint);
		GUI.Label(equipBoxNorm, string.Empty);
		GUI.Box(skillBoxNorm, type);
		GUI.EndGroup();
	}

	/// <summary>
	/// Converts fractional coordinates to pixels, offset by half the rect's size, with width and
	/// height swapped so the rect is the right shape once rotated by 270 degrees.
	/// </summary>
	public virtual Rect NormalizeForRotated(Rect box)
	{
		return new Rect(box.x * Screen.width - box.width * 0.5f, box.y * Screen.height - box.height * 0.5f, box.height * Screen.height - box.height * 0.5f, box.width * Screen.width - box.width * 0.5f);
	}

}
