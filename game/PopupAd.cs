/*
 * Decides after a game summary whether to show a mediated interstitial ad, and keeps one instance
 * alive across scenes. ShowAd reads play totals from PlayerPrefs and sends ShowInt to the
 * AdMediation object. Update slides the hiding rect downward while isHiding is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PopupAd : MonoBehaviour
{
	public GUISkin guiSkin;

	public Rect area;

	private Rect areaNormalized;

	public Rect box;

	private Rect boxNormalized;

	public Rect closeButton;

	private Rect closeButtonNorm;

	private bool isVisible;

	private bool errorHappened;

	private string errorTxt;

	private string adTargetUrl;

	private bool isHiding;

	private Rect hidingLoc;

	public virtual void Awake()
	{
		// When more than one object carries the PopupAd tag, this one is destroyed and only the
		// first persists.
		if (GameObject.FindGameObjectsWithTag("PopupAd").Length > 1)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else
		{
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}

	public virtual void Start()
	{
		areaNormalized = Utils.Normalize(area);
		boxNormalized = Utils.Normalize(box);
		hidingLoc = areaNormalized;
		closeButtonNorm = Utils.Normalize(closeButton);
	}

	public virtual void ShowAd()
	{
		if (PlayerPrefs.GetInt("COMING_FROM_GAME_SUMMARY") == 1)
		{
			int num = PlayerPrefs.GetInt("totalWins") + PlayerPrefs.GetInt("totalForfeits") + PlayerPrefs.GetInt("totalLosses");
			// The ad shows only to players who never spent and kept ads on, once their game total
			// reaches 6. Below 30 it shows only on the listed counts, so 8 shows but 7 does not;
			// from 30 on it shows on every call.
			if (PlayerPrefs.GetInt("TOTAL_SPENT") == 0 && PlayerPrefs.GetInt("ADS_OFF") != 1 && num >= 6 && (num >= 30 || num == 29 || num == 27 || num == 26 || num == 24 || num == 23 || num == 21 || num == 20 || num == 18 || num == 16 || num == 14 || num == 12 || num == 10 || num == 8 || num == 6 || num == 4))
			{
				try
				{
					GameObject adMediation = GameObject.Find("AdMediation");
					if (adMediation != null)
					{
						FlurryAnalytics.Instance().LogEvent("SHOW_MEDIATED_INT");
						adMediation.SendMessage("ShowInt");
					}
				}
				catch (Exception)
				{
				}
			}
		}
		PlayerPrefs.SetInt("COMING_FROM_GAME_SUMMARY", 0);
	}

	public virtual void Update()
	{
		if (isHiding)
		{
			// The rect moves 1800 units per second, about 30 per frame at 60 fps. Once it passes
			// the screen bottom it returns to its converted starting rect.
			float hidingY = hidingLoc.y + Time.deltaTime * 1800f;
			hidingLoc = new Rect(hidingLoc.x, hidingY, hidingLoc.width, hidingLoc.height);
			areaNormalized = hidingLoc;
			if (hidingY > Screen.height)
			{
				isHiding = false;
				isVisible = false;
				areaNormalized = Utils.Normalize(area);
				hidingLoc = areaNormalized;
			}
		}
	}

	public virtual void OnGUI()
	{
	}
}
