/*
 * Tags analytics with the build version from BoxCredits, waits a quarter second, then loads the
 * LoadingApp scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoadingPreload : MonoBehaviour{
	
	public virtual IEnumerator Start (){
		
		GameAnalyticsSDK.GA_Wrapper.SetBuild(BoxCredits.versionNum);
		
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel ("LoadingApp");
	}
	
	public virtual void  Update (){
	}
}
