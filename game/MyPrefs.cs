using UnityEngine;

public class MyPrefs : MonoBehaviour {
	public MyPrefs() {

	}

	void Start () {
	
	}

	//INT
	public static void SetInt(string key, int val, bool backupToCloud = false){
		// The local value is always written, even when it is also backed up to the cloud.
		PlayerPrefs.SetInt(key,val);
		
		if (backupToCloud) {
			// Cloud copies use the key plus "_cloud", so local and cloud values never overwrite
			// each other.
			JCloudData.SetInt(key + "_cloud", val);
			// Saved after every single write, so each backed-up setting costs one cloud save.
			JCloudData.Save();
		}
	}
	
	public static int GetInt(string key, bool loadFromCloud = false){
		if (loadFromCloud) {
			// Reads only the cloud copy, never falling back to the local value.
			return JCloudData.GetInt (key + "_cloud");
		}
		
		return PlayerPrefs.GetInt (key);
	}
	
	//Used to save/load from cloud version to local version
	//e.g. a game is resumed and cloud save loaded- load from the cloud version to the local version so all keys relate to the resumed game
	//e.g. later, a new game is created and cloud save overwritten- game reverts to local version of key which should be the one in use before 
	//the state was resumed from the cloud
	public static void SaveIntToLocalFromCloud (string key) {
		// Replaces the local value with the cloud copy; the earlier local value is lost.
		PlayerPrefs.SetInt(key,JCloudData.GetInt(key + "_cloud"));
	}
	
	//STRING
	public static void SetString(string key, string val, bool backupToCloud = false){
		PlayerPrefs.SetString(key,val);
		
		if (backupToCloud) {
			JCloudData.SetString(key + "_cloud", val);
			JCloudData.Save();
		}
	}
	
	public static string GetString(string key, bool loadFromCloud = false){
		if (loadFromCloud) {
			return JCloudData.GetString (key + "_cloud");
		}
		
		return PlayerPrefs.GetString (key);
	}
	
	//Used to save/load from cloud version to local version
	//e.g. a game is resumed and cloud save loaded- load from the cloud version to the local version so all keys relate to the resumed game
	//e.g. later, a new game is created and cloud save overwritten- game reverts to local version of key which should be the one in use before 
	//the state was resumed from the cloud
	public static void SaveStringToLocalFromCloud (string key) {
		Debug.Log ("CLOUD FOR KEY: " + key + "_cloud:" + JCloudData.GetString(key + "_cloud"));
		PlayerPrefs.SetString(key,JCloudData.GetString(key + "_cloud"));
	}
}
