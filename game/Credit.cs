/*
 * Keeps the player's cash balance, saves it under the CREDITS key in PlayerPrefs on every change,
 * and asks an on-screen CreditDisplay to show the new amount. Spending and earning also report
 * resource events to analytics, while purchased credits log to Flurry instead. A saved balance of
 * zero with no returner owned gets seeded with 2500.
 */
using UnityEngine;

public class Credit : MonoBehaviour {
  private int numCredits;
  private CreditDisplay creditDisplay;
  private bool creditDisplayIsOnScreen;

  private int CREDITS_WON = 500;
  private int CREDITS_LOST = 50;
  private int CREDITS_TIE = 150;
  
  private GameVars gameVars;

  public static string CREDITS_KEY = "CREDITS";
  
  public void Start () {
    var numCreditsTemp = PlayerPrefs.GetInt(CREDITS_KEY) ;
    gameVars = (GameVars) GameObject.Find( "GameVars" ).GetComponent(typeof(GameVars));

    numCredits = numCreditsTemp;

    // PlayerPrefs.GetInt returns 0 for a missing key, so a new install lands here. Any balance of
    // exactly 0 with no returner also takes this branch.
    if (numCredits == 0 && !FreeAgents.ReternerExists()) {
      numCredits = 2500;
      AnalyticsCaller.NewResourceEventSourceCash(numCredits, "reward", "FAL");
    }

    UpdateGameWithNewCreditAmount(false, false);
  }

  public bool SpendCredits(int resAmount, string resItemType, string resItemId) {
    // Returns false without changing anything when the balance is short. Spending the whole
    // balance is allowed and leaves 0.
    if (numCredits >= resAmount) {
      numCredits -= resAmount;
      UpdateGameWithNewCreditAmount(true, false);
      AnalyticsCaller.NewResourceEventSinkCash(resAmount, resItemType, resItemId);
       return true;      
    } else {
      return false;
    }
  }

  public void AddCredits(int resAmount, string resItemType, string resItemId) {
      numCredits += resAmount;
      // Earned credits use the quick count-up animation; purchased and video-ad credits use the
      // slow one.
      UpdateGameWithNewCreditAmount(true, true);
      AnalyticsCaller.NewResourceEventSourceCash(resAmount, resItemType, resItemId);
  }

  public void AddPurchasedCredits(int resAmount) {
      numCredits += resAmount;
      UpdateGameWithNewCreditAmount(true, false);
      FlurryAnalytics.Instance().LogEvent("PURCHASED_CREDITS_" + resAmount);
  }

  public void AddVungleCredits(int resAmount) {
    numCredits += resAmount;
    UpdateGameWithNewCreditAmount(true, false);
    PlayerPrefs.SetInt("vunglePrize", 0);
    FlurryAnalytics.Instance().LogEvent("VUNGLE_CREDITS_AWARDED");
    var levelName = Application.loadedLevelName;
    AnalyticsCaller.NewDesignEvent("VideoAdButton:Rewarded:" + levelName, resAmount);
    AnalyticsCaller.NewResourceEventSourceCash(resAmount, "reward", "videoAd");
  }

  public void UpdateGameWithNewCreditAmount(bool animate, bool quickAnim) {
      var creditDisplayObject = GameObject.Find("CreditDisplay");

      // Once a display has been found the flag stays true. Later calls reuse the last found
      // component when no CreditDisplay object is in the scene.
      if (creditDisplayObject != null) {
        creditDisplay = (CreditDisplay)  creditDisplayObject.GetComponent(typeof(CreditDisplay));
        creditDisplayIsOnScreen = true;
      } 
      if (creditDisplayIsOnScreen) {
          StartCoroutine(creditDisplay.SetNumCredits(numCredits, animate, quickAnim));
      }

      PlayerPrefs.SetInt(CREDITS_KEY, numCredits);
  }

  public int GetNumCredits() {
    return numCredits;
  }

  public void Update () {
  }
}
