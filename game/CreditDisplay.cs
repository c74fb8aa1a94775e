/*
 * Draws the cash balance as a button that, when pressed, toggles the PopupBuyCashBox and titles it
 * "GET MORE CASH". Credit drives it through SetNumCredits. That method either sets the shown
 * number at once or counts toward the new value in 0.02-second steps, playing a triangle sound as
 * it rises.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[Serializable]
public class CreditDisplay : MonoBehaviour {
  public GUISkin guiSkin;
  public Rect area;
  private Rect areaNormalized;
  
  public Rect creditsBox;
  private Rect creditsBoxNormalized;
  public string credits;

  public GameObject popupBuyCashBox;
  
  private int numCredits;
  private const float TARGET_WIDTH = 640;
  private const float TARGET_HEIGHT = 960;

  MenuSounds menuSounds;


  public void Start () {
    areaNormalized = new Rect(
      area.x * Screen.width - area.width * 0.5f, 
      area.y * Screen.height - area.height * 0.5f,
      (area.width) * Screen.width - area.width * 0.5f, 
      (area.height) * Screen.height - area.height * 0.5f );
    creditsBoxNormalized = new Rect( 
      creditsBox.x * Screen.width - creditsBox.width * 0.5f,
      creditsBox.y * Screen.height - creditsBox.height * 0.5f,
      creditsBox.width * Screen.width - creditsBox.width * 0.5f,
      creditsBox.height * Screen.height - creditsBox.height * 0.5f );
    guiSkin.button.fontSize = (int)(Screen.width * 0.065f); 

    var menuSoundsObject = GameObject.Find("MenuSounds");
    if (menuSoundsObject != null) {
      menuSounds = (MenuSounds) menuSoundsObject.GetComponent("MenuSounds");
    }
  }

  public void Update () {

  }
  

  public IEnumerator SetNumCredits(int newCreditNum, bool animate, bool quickAnim) {
        // The count steps wait on scaled time, so the game is unpaused first; at timeScale 0 the
        // count would never advance past its first wait.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }

        if (menuSounds == null) {
        var menuSoundsObject = GameObject.Find("MenuSounds");
          if (menuSoundsObject != null) {
            menuSounds = (MenuSounds) menuSoundsObject.GetComponent("MenuSounds");
          }
        }


      if (animate) {
        int previousNumCredits = numCredits;
        // Step counts are 70 for a normal rise (about 1.4 seconds), 10 for a quick rise and 40 for
        // a drop.
        float countTimeTotal = 70;
        if (previousNumCredits < newCreditNum) {

          if (quickAnim) {
            countTimeTotal = 10;
            if (menuSounds != null) menuSounds.Play_triangle_hit_twice();
          }

          float addedCredits = newCreditNum - previousNumCredits;
        // Dividing by the float countTimeTotal keeps the fraction fractional. Example: 100 to 600
        // over 70 steps shows 107 after step 1 (100 + 500/70, truncated) and 600 at step 70.
        for (int i = 1; i <= countTimeTotal; i++) {
            yield return new WaitForSeconds(0.02f);
            float percentComplete = (i / countTimeTotal);
            numCredits = (int) (previousNumCredits + (addedCredits * percentComplete));

            var soundFreq = 6;
            // A sound plays on every sixth step of a normal rise, 11 times over 70 steps; a quick
            // rise plays one sound before counting.
            if (!quickAnim && i % soundFreq == 0 && menuSounds != null) {
              menuSounds.Play_triangle_hit_twice();
            }
        }
        } else {
          // Also reached when the new value equals the old one, which then shows the same number
          // for 40 steps.
          countTimeTotal = 40;
          float removedCredits = previousNumCredits - newCreditNum;
          for (int i = 1; i <= countTimeTotal; i++) {
            yield return new WaitForSeconds(0.02f);
            float percentComplete = (i / countTimeTotal);
            numCredits = (int) (previousNumCredits - (removedCredits * percentComplete));
          }
        }
      } else {
        numCredits = newCreditNum;
      }
  }

  public void OnGUI () {
  	GUI.depth = -9;
  	GUI.skin = guiSkin;


	GUI.BeginGroup( areaNormalized );			
        // The n0 format adds group separators and no decimals, e.g. 12500 shows as $12,500 under
        // an English culture.
        if( GUI.Button( new Rect( creditsBoxNormalized ),  "$" + numCredits.ToString("n0")))
        {
          var popUpBuyCashBox = GameObject.Find("PopupBuyCashBox");
          popUpBuyCashBox.SendMessage("ToggleIsVisible");
          popUpBuyCashBox.SendMessage("SetTitle", "GET MORE CASH");
        }
	GUI.EndGroup();
  }
}
