/*
 * Shows a full-screen IMGUI offer for one powerup the player does not own yet, with a random
 * slogan, a buy button and a dismiss button. Start picks the powerup and scales the fonts. OnGUI
 * draws the offer and forwards a purchase click to the PopupBuyCashBox object. Update polls
 * ownership every 0.75 seconds; once the powerup is owned, the popup marks it activated and moves
 * to the Matchup scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class NagPopup : MonoBehaviour {



public GUISkin guiSkin; 
public Rect area;
private Rect areaNormalized;
public Rect box;
private Rect boxNormalized;

public Texture quoteIcon;
private int powerupNum = 0;
public Texture[] powerupIcons;
/// <summary>
/// The four slogan arrays match powerupNum 0 to 3 in this order, as chosen in Start.
/// </summary>
private string[] champQuoteTxt = new string[] {"GET AN EDGE ON THE COMPETITION!", "START WITH 10 POINTS!", "GET 10 EXTRA SECONDS!", "STUCK ON A TOURNAMENT?"};
private string[] legQuoteTxt = new string[] {"BECOME A LEGEND!", "START WITH 21 POINTS!", "INCREASE CLOCK TO 45 SECONDS!"};
private string[] boxOfficeQuoteTxt = new string[] {"RAKE IN THE CASH!", "MAKE MORE MONEY!", "DOUBLE YOUR WINNINGS FOREVER!", "PERMANENTLY BOOST YOUR REVENUE!", "DON'T LEAVE CASH ON THE TABLE!"};
private string[] twoPointQuoteTxt = new string[] {"GO FOR 2!", "SCORE MORE POINTS!", "GET 8 PTS ON TDS!", "GO FOR TWO!"};
private string[] quoteTxt;
private int quoteNum;
public Rect quoteBox;
private Rect quoteBoxNorm;
public Rect powerupNameBox;
private Rect powerupNameBoxNorm;
public Rect powerupDescBox;
private Rect powerupDescBoxNorm;
public Rect purchaseButton;
private Rect purchaseButtonNormalized;
public Rect cancelButton;
private Rect cancelButtonNormalized;
public string buttonId;
public string scene;
private bool hide = false;
public string alertTxt;
private Powerup powerup;
private float displayUpdateFreq = 0.75f;
/// <summary>
/// Seconds since the last ownership check, reset after each check.
/// </summary>
private float timer = 0;

public virtual void Start() {

    // Find out which powerups are already owned.
    bool isShieldOwned = Powerups.isOwned(2);  
    // Range(0, 4) gives 0..3, and ownership ids are one higher, so index 1 checks id 2. Index 0 is
    // also rejected when id 2 is owned. Rejected picks are rerolled up to 1000 times; after that
    // the last roll is kept even if it is owned.
    int powerupNumRandom = Random.Range(0, 4);
    for(int i = 0; (Powerups.isOwned(powerupNumRandom + 1) 
                            || (powerupNumRandom == 0 && isShieldOwned != false))
                            && i < 1000; i++) {
        powerupNumRandom = Random.Range(0, 4);
    }
    powerupNum = powerupNumRandom;

    if (powerupNum == 0)
	    quoteTxt = champQuoteTxt;
	else if (powerupNum == 1)
	    quoteTxt = legQuoteTxt;
	else if (powerupNum == 2)
	    quoteTxt = boxOfficeQuoteTxt;
	else
        quoteTxt = twoPointQuoteTxt;
	// Any valid index of the chosen array, for example 0..2 for legQuoteTxt.
	quoteNum = Random.Range(0, quoteTxt.Length);
	// Relies on the GetPowerups list using the same order as powerupNum.
	powerup = (Powerup)Powerups.GetPowerups()[powerupNum];
	
	areaNormalized = Utils.Normalize(area);
	boxNormalized = Utils.Normalize(box);
	quoteBoxNorm = Utils.Normalize(quoteBox);        
	powerupNameBoxNorm = Utils.Normalize(powerupNameBox);
	powerupDescBoxNorm = Utils.Normalize(powerupDescBox);
	purchaseButtonNormalized = Utils.Normalize(purchaseButton);
	cancelButtonNormalized = Utils.Normalize(cancelButton);
	
	// Font sizes scale with screen width; at 1080 px the button font is 70 and the quote font 102
	// (0.095 × 1080 = 102.6, truncated).
	guiSkin.GetStyle("button").fontSize = (int)(0.065f * Screen.width);
	guiSkin.GetStyle("powerupName").fontSize = (int)(0.085f * Screen.width);
	guiSkin.GetStyle("description").fontSize = (int)(0.039f * Screen.width);
	guiSkin.GetStyle("quoteTxt").fontSize = (int)(0.095f * Screen.width);
}


public virtual void Update() {
    
    timer += Time.deltaTime;
	// Ownership is polled on this timer rather than reported back by the purchase object.
	if (timer >= displayUpdateFreq) {
        StartCoroutine(CheckForPurchaseCompleted());
        timer = 0;
	}
}

public virtual void OnGUI () {
	
	if(hide) 
		return;
	// A lower depth draws this GUI above GUI scripts with a higher depth.
	GUI.depth = -5;	
	GUI.skin = guiSkin;
	
	GUI.BeginGroup (areaNormalized);

        GUI.Box(areaNormalized, "", "blackBackground");
        GUI.Box(boxNormalized, "");
        

        GUI.Box(quoteBoxNorm, new GUIContent(quoteTxt[quoteNum], quoteIcon), "quoteTxt"); 
        GUI.Box(powerupNameBoxNorm, powerup.name, "powerupName"); 
        GUI.Box(powerupDescBoxNorm, new GUIContent(powerup.desc, powerupIcons[powerupNum]), "description");

        // The price text doubles as the purchase state: while it reads "BUYING..." or "ACTIVATED",
        // clicks send no further purchase request.
        if(GUI.Button (new Rect (purchaseButtonNormalized), powerup.price)){	
            GameObject gos = GameObject.Find("PopupBuyCashBox");
            
            if(powerup.price != "BUYING..." && powerup.price != "ACTIVATED") {
                gos.SendMessage("PurchasePowerup",powerupNum);
                powerup.price = "BUYING...";
                
            }
        }
        
        if(GUI.Button (new Rect (cancelButtonNormalized), "NO THANKS")){	
                GameObject soundsGO = GameObject.Find("MenuSounds");
                soundsGO.SendMessage("Play_select");		
                // Hiding only stops drawing; Update keeps polling, so a purchase still completes
                // and changes the scene.
                hide = true;                
	    }
	
    GUI.EndGroup ();
}

public virtual IEnumerator CheckForPurchaseCompleted() {
    if (Powerups.isOwned(powerupNum + 1)) {
        powerup.price = "ACTIVATED";
        PlayerPrefs.SetInt("JUST_PURCHASED_NAG", 1);
        // The 1.2-second pause leaves the ACTIVATED label visible before the Matchup scene loads.
        yield return new WaitForSeconds (1.2f);
        Application.LoadLevel("Matchup");
    }
	
}


}
