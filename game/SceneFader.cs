using UnityEngine;
using System.Collections;

public class SceneFader : MonoBehaviour {
	public GUISkin guiSkin;
	public Rect area;
	private Rect areaNormalized;
	
	//texture
	private float guiAlpha;
	
	public void Awake () {
		DontDestroyOnLoad(this);
	}
	
	public void Start () {
		// The fader survives scene loads, so a second one arriving with a new scene removes
		// itself.
		if (GameObject.FindGameObjectsWithTag("SceneFader").Length>1)
			Destroy(gameObject);			//If game initially fades in and then transitions to menu, then you need this to not duplicate our Fader
		
		//Normalize values
		areaNormalized=Utils.Normalize(area);
	}
	
	public void Update () {
	}
	
	public IEnumerator FadeToBlack(){
		guiAlpha=0.00f;		
		
		yield return StartCoroutine(GUIFade(0.00f,1.0f,1/3.94f));
	}
	
	public IEnumerator FadeFromBlack(){
		guiAlpha=1.0f;
		
		yield return StartCoroutine(GUIFade(1.0f,0.00f,1/3.92f));
		
	}
	
	
	public void OnGUI(){
		//Force GUI skin from frame to frame
		GUI.skin=guiSkin;
		
		//Force GUI depth z index  
		GUI.depth=-99;
		
		//Force GUI Alpha
		Color guiColor=GUI.color;
		guiColor.a=guiAlpha;
		GUI.color=guiColor;
		
		//Begin GUI definition
		GUI.BeginGroup(areaNormalized);
		
		//Blackout!
		if (GUI.color.a>0 && GUI.Button(areaNormalized, "", "box")){
		}
		
		GUI.EndGroup();
	}
	
	
	//Blackout!
	public IEnumerator GUIFade(float start, float end, float length){
		// length is in seconds; i steps by deltaTime/length, so 1/3.94 gives about a
		// quarter-second fade.
		for(float i=0f;i<=1f;i+=Time.deltaTime*(1/length)) {
			guiAlpha=Mathf.Lerp(start,end,i);
			yield return null;
		}
		// Sets the exact end value, since the loop can stop short of 1.
		guiAlpha=end;
	}
	
	
}
