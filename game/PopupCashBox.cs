/*
 * Draws a modal list of five cash purchase packages with title and close controls. Start looks up
 * GameVars and Credit, converts the inspector rects and scales fonts to screen width. OnGUI draws
 * only while isVisible is true. Opening and closing go through ToggleIsVisible, which plays a
 * sound and logs an analytics event with the current credit count. Escape hides the window one
 * Update later through hideOnNextFrame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PopupCashBox : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public string title;

	public Rect titleBox;

	private Rect titleBoxNormalized;

	public Rect bottomBox;

	private Rect bottomBoxNormalized;

	public Rect topCloseBox;

	private Rect topCloseBoxNormalized;

	public Rect bottomCloseBox;

	private Rect bottomCloseBoxNormalized;

	public Rect closeIcon;

	private Rect closeIconNormalized;

	public Texture[] cashIcons;

	private Rect purchasePackageRect = new Rect(0f, 0.165f, 0.978f, 0.16f);

	private Rect purchasePackageRectNorm;

	private Rect blackBackground = new Rect(0.01f, 0.15f, 0.98f, 0.67f);

	private Rect blackBackgroundNorm;

	private Array purchasePackages;

	private GameVars gameVars;

	private Credit credit;

	public bool isVisible;

	private bool hideOnNextFrame;

	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	public virtual void Start()
	{
		GameObject gameVarsObject = GameObject.Find("GameVars");
		gameVars = (GameVars)gameVarsObject.GetComponent(typeof(GameVars));
		credit = (Credit)gameVarsObject.GetComponent(typeof(Credit));
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		titleBoxNormalized = Utils.Normalize(titleBox);
		bottomBoxNormalized = Utils.Normalize(bottomBox);
		topCloseBoxNormalized = Utils.Normalize(topCloseBox);
		bottomCloseBoxNormalized = Utils.Normalize(bottomCloseBox);
		closeIconNormalized = Utils.Normalize(closeIcon);
		purchasePackageRectNorm = Utils.Normalize(purchasePackageRect);
		blackBackgroundNorm = Utils.Normalize(blackBackground);
		purchasePackages = new Array();
		// Order matters here: OnGUI stacks the packages bottom-up by index and gives the last two,
		// $108,000 and $300,000, the highlighted style.
		purchasePackages.push(new PurchasePackage("$4,000", 4000, string.Empty, "1"));
		purchasePackages.push(new PurchasePackage("$25,000", 25000, string.Empty, "2"));
		purchasePackages.push(new PurchasePackage("$52,000", 52000, string.Empty, "3"));
		purchasePackages.push(new PurchasePackage("$108,000", 108000, string.Empty, "4"));
		purchasePackages.push(new PurchasePackage("$300,000", 300000, string.Empty, "9"));
		// Font sizes follow screen width: on a 640-pixel-wide screen, 0.13 × 640 = 83.2, which
		// truncates to 83.
		guiSkin.GetStyle("lastPackage").fontSize = (int)(0.13f * Screen.width);
		guiSkin.GetStyle("lastPackageShadow").fontSize = (int)(0.13f * Screen.width);
		guiSkin.GetStyle("titleBox").fontSize = (int)(0.08f * Screen.width);
		guiSkin.label.fontSize = (int)(0.13f * Screen.width);
	}

	public virtual void Update()
	{
		// Escape only schedules the hide. isVisible drops on the following Update, so OnGUI can
		// still draw the window in between.
		if (hideOnNextFrame)
		{
			isVisible = false;
			hideOnNextFrame = false;
		}
		if (Input.GetKeyDown(KeyCode.Escape) && isVisible)
		{
			hideOnNextFrame = true;
			GameObject.Find("MenuSounds").SendMessage("Play_quiete_triangle");
		}
	}

	public virtual void ToggleIsVisible()
	{
		isVisible = !isVisible;
		GameObject.Find("MenuSounds").SendMessage("Play_quiete_triangle");
		if (isVisible)
		{
			AnalyticsCaller.NewDesignEvent("GetCash:Window:Show", credit.GetNumCredits());
		}
		else
		{
			AnalyticsCaller.NewDesignEvent("GetCash:Window:Hide", credit.GetNumCredits());
		}
	}

	public virtual void SetTitle(string title)
	{
		this.title = title;
	}

	public virtual void OnGUI()
	{
		if (!isVisible)
		{
			return;
		}
		GUI.skin = guiSkin;
		// Lower depth draws on top, so -6 places this above GUI drawn at higher values, such as
		// the tip popup at -1.
		GUI.depth = -6;
		GUI.Box(boxNormalized, string.Empty);
		GUI.Box(blackBackgroundNorm, string.Empty, "blockbox");
		GUI.BeginGroup(areaNormalized);
		if (GUI.Button(topCloseBoxNormalized, string.Empty, "BackgroundButton"))
		{
			GameObject.Find("MenuSounds").SendMessage("Play_quiete_triangle");
			// Closing is routed through ToggleIsVisible so the hide is logged like any other
			// close.
			gameObject.SendMessage("ToggleIsVisible");
		}
		if (GUI.Button(bottomCloseBoxNormalized, string.Empty, "BackgroundButton"))
		{
		}
		GUI.Label(titleBoxNormalized, title, "TitleBox");
		GUI.Label(bottomBoxNormalized, string.Empty, "TitleBox");
		for (int i = 0; i < purchasePackages.length; i++)
		{
			object entry = purchasePackages[i];
			if (!(entry is PurchasePackage))
			{
				entry = RuntimeServices.Coerce(entry, typeof(PurchasePackage));
			}
			PurchasePackage purchasePackage = (PurchasePackage)entry;
			float rightMargin = Screen.width * 0.24f;
			// Rows stack from the bottom: the offset is (height + 0.5% of screen height) × (4 −
			// i). So i = 0 lands four steps below the base rect and i = 4 sits on it. Each row's
			// width also loses 24% of screen width.
			Rect rect = new Rect(purchasePackageRectNorm.x, purchasePackageRectNorm.y + (purchasePackageRectNorm.height + Screen.height * 0.005f) * (4 - i), purchasePackageRectNorm.width - rightMargin, purchasePackageRectNorm.height);
			// With five packages this test is i ≥ 3. Those two rows first draw a shadow label
			// offset by 2 pixels, then the highlighted label, so cashIcons must hold at least five
			// textures.
			if (i + 1 > purchasePackages.length - 2)
			{
				Rect position = new Rect(rect.x + 2f, rect.y + 2f, rect.width, rect.height);
				GUI.Label(position, new GUIContent(purchasePackage.txt, cashIcons[4]), "lastPackageShadow");
				GUI.Label(rect, new GUIContent(purchasePackage.txt, cashIcons[3]), "lastPackage");
			}
			else
			{
				GUI.Label(rect, new GUIContent(purchasePackage.txt, cashIcons[i]));
			}
		}
		GUI.Box(closeIconNormalized, string.Empty, "closeIcon");
		GUI.EndGroup();
	}
}
