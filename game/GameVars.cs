using UnityEngine;
using System.Collections;
using System;


[Serializable]
public class GameVars : MonoBehaviour{
	
	public Stage currentStage;   //instance of the chosen stage (instantiated at run time)
	
	public int numStages;    //the total # of TOURNAMENTS
	
	public int numStagesActualNumber; //the total # of stages - with tutorial
	
	public int introStep;            //the current step in the intro
	
	public string player1Name;       //what the player has named the team
	
	public int player1Points;        //player 1 score for the current game
	public int player2Points;        //player 2 score for the current game

	public int currentUniform;       //index of the team uniform selected in settings
	
	public int currentEndzone;       //index of the endzone selected in settings
	
	public bool forfeited;            //did the user forfeit in the last game
	
	public int currentMessage;       //index into the message array in Grid.cs (for the current game)
	
	public bool isPaused;            //when the game is currently paused
	
	public UnityScript.Lang.Array skillsReturner = new UnityScript.Lang.Array(2, 2, 2, 2, 2);
	public UnityScript.Lang.Array skillsBlockers = new UnityScript.Lang.Array(2, 2, 2, 2, 2);
	
	//to store the free agent returner the player selected
	public FreeAgentItem currentReturner;
	public bool calculatedWinnings = false;
	
	public int tackles;
	public int tds;			//tds and returns reset each game (in grid)
	
	public int returnMidField; //how many times they returned the ball to the 50
	public int returnDecent;   //how many times returned 5-10 tackles
	public int returnPoor;     //how many times returned 10+ tackles
	public int returnSafety;	//how many times returned the ball to their end zone

	public int onsides;
	
	public bool gotStar = false;
	
	public string lastScene;
	
	public int roundJustCompleted;
	
	//if player's have any free agent equip. available for sale
	public bool enableReturnerEquipmentSale;
	public bool enableBlockerEquipmentSale;
	
	private Stage[] stages;

	
	void Awake(){
		// Keeps this object and its state alive across scene loads; the duplicate check in Start
		// depends on it.
		DontDestroyOnLoad(this);
		
		//user options/settings
		var savedTeamName = PlayerPrefs.GetString("TEAM_NAME");
		// GetString returns an empty string when the key is missing, so a missing or blank name
		// falls back to the default.
		if(savedTeamName != null && savedTeamName.Length > 0)
			player1Name = savedTeamName;
		else
			player1Name = "YOUR TEAM";
		
		var savedUni = PlayerPrefs.GetInt("CURRENT_UNI");
		// A missing key reads as 0, which is also the first uniform index.
		if(savedUni > 0)
			currentUniform = savedUni;
		else
			currentUniform = 0;
		
		var savedEndZone = PlayerPrefs.GetInt("CURRENT_ENDZONE");
		if(savedEndZone > 0)
			currentEndzone = savedEndZone;
		else
			currentEndzone = 0;
		
		
		// Start replaces this only when a real stage number was saved, so the tutorial stage stays
		// the default.
		currentStage = GetDummyStage();
		
		introStep = 0;
		currentMessage = 0;
		isPaused = false;
		
		numStages = 21;    //0 is tutorial,  including in stage scene implementations
		numStagesActualNumber = 35; //includes subs
	}
	
	//just an FYI there must not be a "Start" method in the scripts attached to the game vars, ONLY AWAKE
	// OR GAMEVARS WILL BE DESTROYED!
	
	void Start() {
		var gameVarsObjects = GameObject.FindGameObjectsWithTag("GameVars");
		
		// Each scene may bring its own GameVars, so any copy beyond the first destroys itself, and
		// only the surviving object loads stages and the saved stage.
		if(gameVarsObjects.Length > 1){
			Destroy(gameObject);
		}else{
			
			//check if player's can sell any of their free agents equip.
			enableReturnerEquipmentSale = UnityEngine.Random.Range(0, 10) > 4 && FreeAgents.ReternerExists();
			enableBlockerEquipmentSale = UnityEngine.Random.Range(0, 10) > 4 && FreeAgents.ReternerExists();
			
			
			// Must run before the switch, since the default case reads the stages array.
			GetStages();
			
			var stageNumber = PlayerPrefs.GetInt("CURRENT_STAGE_NUM");
			// 999 (the dummy stage number) and 0 keep the tutorial stage set in Awake; any other
			// saved number indexes the instantiated stages, so it must lie within the array.
			switch(stageNumber){
				case 999:
				break;
				case 0:  //WORLD CUP
				break;
				default:
					currentStage = stages[stageNumber];
				break;
			}
		}
		
	}


	void Update(){
		if (Application.platform == RuntimePlatform.Android) {
		    // On Android, Escape while time is frozen resumes play at normal speed.
		    if (Input.GetKey(KeyCode.Escape)  && Time.timeScale == 0)
		        Time.timeScale = 1;
		} 
	}
	
	public bool IsOnFirstTutorialStep(){
		return currentStage.num == 0;
	}
	
	public void RedoChampionship(){
		currentStage.RedoChamp();
	}
	
	public IEnumerator ActivatePowerup(int powerupNum) {
		// The key is POWERUPS_KEY followed by the number, e.g. number 3 gives POWERUPS_KEY + "3";
		// 1 marks the power-up as unlocked.
		PlayerPrefs.SetInt(Powerups.POWERUPS_KEY + "" + powerupNum, 1);
		GameObject.Find("MenuSounds").SendMessage("Play_positive_sinth");
		
		// Spaces the two sounds 0.75 seconds apart; runs only when started as a coroutine.
		yield return new WaitForSeconds(.75f);
		
		GameObject.Find("MenuSounds").SendMessage("Play_pops_going_up");
	}
	
	
	//dummy stage for the tutorial screen and view data
	public Stage GetDummyStage() {
		var stage = new Stage();
		stage.name = "TUTORIAL";
		stage.prize  = 700;
		stage.locked = false;
		stage.completed = false;
		stage.currentRound = 1;
		stage.enemyNames.push("BOBCATS");
		stage.enemyMaterials.push(5);
		// 999 marks this stage as the dummy and is checked as a saved stage number in Start.
		stage.num = 999;
		stage.isDummy = true;
		return stage;
	}
	
	//instantiate the stages from stage prefab/script combo -
	public Stage[] GetStages() {
		var stagesComponent = (Stages)GetComponent(typeof(Stages));
		// With no Stages component, the stage array stays as it was and may be null.
		if(stagesComponent != null)
			stages = (Stage[])stagesComponent.InstantiateAndGetStages().ToBuiltin(typeof(Stage));
		
		return stages;
	}
	
}
