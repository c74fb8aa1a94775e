using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Home : MonoBehaviour{
	
	private GameVars gameVars;
	
	public IEnumerator Start(){
		GameObject gameVarsObject = GameObject.Find("GameVars");
		gameVars = (GameVars)gameVarsObject.GetComponent(typeof(GameVars));
		gameVars.lastScene = "Home";
		
		var signonStatus = PlayerPrefs.GetInt("SIGNON_STATUS");
		// A short delay before checking sign-in.
		yield return new WaitForSeconds(.15f);
		
		//if user is not signed onto google, and they haven't decided NO in the Google Auth screen
		if(signonStatus == 0 || signonStatus == 1)
			if(GoogleGPGS.Instance().IsUserLoggedIn() == false){
				//show google auth screen and try to log them onto google
				GoogleGPGS.Instance().Login();
				// After the first automatic prompt, the status becomes -1, so later visits won't
				// prompt again.
				if(signonStatus == 0)
					PlayerPrefs.SetInt("SIGNON_STATUS", -1);
			}
	}

}
