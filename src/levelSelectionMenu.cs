/*
 * Runs the level-selection screen. Awake finds the level buttons by name, shows the basic or
 * advanced menu saved under "levelsDisplayed", and has each button refresh its stars through
 * SendMessage. PlayNewLevel reads a saved comma-separated level string from PlayerPrefs, parses it
 * into levelData.tileData and loads the play scene asynchronously while showing a progress
 * percentage. A short iTween-driven delay sets delayInput when the screen opens.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class levelSelectionMenu : MonoBehaviour {
	
	public Camera HUDcamera;
	public levelData levelDataScript;
	GameObject gcObject;
	gc gc;
	public GameObject loadingText;
	public SpriteText loadingPercentText;
	public GameObject menuText;
	public GameObject plane;
	
	public bool delayInput = false;
	
	public GameObject howToPlayScreen;
	
	public SpriteText inputText;
	
	public GameObject parseDatabase;
	public GameObject userLevelMenu;
	public userLevelMenu userLevelMenuScript;
	
	// Levels
	public GameObject baseLevelMenu;
	public GameObject advancedLevelMenu;
	
	public GameObject[] basicTutorialLevels;
	public GameObject[] basicLevels;
	public int totalBasicTutorialLevels;
	public int totalBasicLevels;
	public GameObject[] advancedTutorialLevels;
	public GameObject[] advancedLevels;
	public int totalAdvancedTutorialLevels;
	public int totalAdvancedLevels;
	 
	// Tables
	public int levelsDisplayed;
	
	public bool loadReady = false;
	
	[System.NonSerialized]
	public static int maxX = 23;
	[System.NonSerialized]
	public static int maxY = 9;
	
	public virtual void Awake () {
		
		print ("currentLevel:" + PlayerPrefs.GetString("currentLevel") );
		
		// Sets delayInput for about 0.1 seconds after the screen opens.
		DelayTheInput();
		
		// How should we display our stage selections?
		levelsDisplayed = PlayerPrefs.GetInt("levelsDisplayed",1);
		
		// Load our references
		
		// Levels
		totalBasicLevels = 26;
		
		basicTutorialLevels = new GameObject[totalBasicLevels];
		basicLevels = new GameObject[totalBasicLevels];
		
		for(int i = 0; i < totalBasicLevels; i++) {
			// Names are zero-padded for the first nine: i = 0 gives "b01l01" and i = 9 gives
			// "b01l10".
			if (i <= 8) basicLevels[i] = GameObject.Find ("b01l0"+(i+1)); else basicLevels[i] = GameObject.Find ("b01l"+(i+1));
		}
		
		totalAdvancedTutorialLevels = 13;
		totalAdvancedLevels = 4;
		
		advancedTutorialLevels = new GameObject[totalAdvancedTutorialLevels];
		for(int i = 0; i < totalAdvancedTutorialLevels; i++) {
			if (i <= 8) advancedTutorialLevels[i] = GameObject.Find ("t02l0"+(i+1)); else advancedTutorialLevels[i] = GameObject.Find ("t02l"+(i+1));
		}
		advancedLevels = new GameObject[totalAdvancedLevels];
		for(int i = 0; i < totalAdvancedLevels; i++) {
			if (i <= 8) advancedLevels[i] = GameObject.Find ("a01l0"+(i+1)); else advancedLevels[i] = GameObject.Find ("a01l"+(i+1));
		}
		// Any saved value other than 1 or 2 shows neither menu and refreshes no stars.
		switch (levelsDisplayed) {
				case 1:
					baseLevelMenu.SetActiveRecursively(true);
					
					advancedLevelMenu.SetActiveRecursively(false);
					UpdateBasicLevels();
					break;
				case 2:
					baseLevelMenu.SetActiveRecursively(false);
				
					advancedLevelMenu.SetActiveRecursively(true);
					UpdateAdvancedLevels();
					break;
		}
		reset1 = false;
		reset2 = false;
		editor1 = false;
		editor2 = false;
		loadReady = false;
	}
	
	public virtual void DelayTheInput () {
		
		delayInput = true;
		
		// Tweens a value from 0 to 1 over 0.1 seconds; ContinueDelay runs on each update and does
		// nothing, and EndDelay clears delayInput at the end.
		iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to",1, "time", 0.1f, "onupdate","ContinueDelay","oncomplete","EndDelay"));
		
	}
	
	
	public void Start () {
	}
	
	public void Update () {
	}
	
	public virtual void ContinueDelay (float theValue) {}
	
	public virtual void EndDelay () {
		delayInput = false;
	}
	
	// Called when object becomes enabled and active
	public virtual void OnEnable () {
	}
	
	// Called when object becomes disabled and inactive
	public virtual void OnDisable () {
	}
	
	/// <summary>
	/// Casts a ray from HUDcamera through the screen position and returns the GameObject of the
	/// collider it hits, or null on a miss.
	/// </summary>
	public virtual GameObject PickObject (Vector2 screenPos) {
		Ray ray = HUDcamera.ScreenPointToRay(screenPos);
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(ray,out hit)) {
			return hit.collider.gameObject;
		}
		
		return null;
		
	}
	
	public virtual void PlayNewLevel (string currentLevel) {
	
		print ("curr level:"+currentLevel);// b01l01
		
		PlayerPrefs.SetFloat("currentZoom",0.1F);
		// We turn off the editorInUse flag
		PlayerPrefs.SetString("editorInUse","false");
		
		// Hide All Levels
		baseLevelMenu.SetActiveRecursively(false);
		advancedLevelMenu.SetActiveRecursively(false);
		
		iTween.Destructor();
		// The default "-1" marks a level with no saved string, which ends in the failure message.
		string levelString = PlayerPrefs.GetString(currentLevel,"-1");
		if (levelString != "-1") {
			
			// Store the users current level
			PlayerPrefs.SetString("currentLevel",currentLevel);
			
			
			levelData.currentLevel = currentLevel;
			// x is the end, c is the start
		int c = 0;
		int x = 0;
		// Turn string into tileData
			// We run down the grid ;)
			for(int i=0;i<maxX;i++) {
				for(int j=0;j<maxY;j++) {
					for(int k=0;k<5;k++) {
						while (x < levelString.Length && levelString.Substring(x,1) != ",") {
							x++;
						}
						levelData.tileData[i,j,k] = UnityScript.Lang.UnityBuiltins.parseInt(levelString.Substring(c,x-c));
						// Steps past the comma so the next value starts just after it.
						x++;
						c=x;
					}
				}
			}
			
			// Go to a loading screen
			StartCoroutine (LoadLevel("testLevel"));
		} else print ("LOAD FAILED!");
	}
	
	public virtual void ShowMenuText () {
		
		menuText.SetActiveRecursively(true);
		plane.active = true;
		
	}
	
	
	public virtual IEnumerator LoadLevel (string scene) {
		
		AsyncOperation async = Application.LoadLevelAsync(scene);
		
		loadingText.SetActiveRecursively(true);
		
		while (!async.isDone) {
			
			// Shows the load progress as a whole percentage each frame, so a progress of 0.456
			// reads "46%".
			loadingPercentText.Text = ""+(Mathf.RoundToInt((async.progress * 100.00F)))+"%";
			yield return null;
		}
		
	}
	
	public virtual void UpdateBasicLevels () {
		baseLevelMenu.SetActiveRecursively(true);
		
		// Saves the choice so Awake reopens this menu next time.
		PlayerPrefs.SetInt("levelsDisplayed",1);
		
		for (int i = 0; i < totalBasicLevels; i++) {
			// UpdateStars takes the level name, which is the button's name.
			basicLevels[i].SendMessage("UpdateStars", basicLevels[i].name);
		}
		
	}
	
	public virtual void UpdateAdvancedLevels () {
		advancedLevelMenu.SetActiveRecursively(true);
		
		PlayerPrefs.SetInt("levelsDisplayed",2);
		
		for (int i = 0; i < totalAdvancedTutorialLevels; i++) {
			advancedTutorialLevels[i].SendMessage("UpdateStars", advancedTutorialLevels[i].name);
		}
		for (int i = 0; i < totalAdvancedLevels; i++) {
			advancedLevels[i].SendMessage("UpdateStars", advancedLevels[i].name);
		}
		
	}
	
	/// <summary>
	/// Sets the saved star count of every level to 0, then refreshes whichever menu
	/// "levelsDisplayed" names so the buttons show no stars.
	/// </summary>
	public virtual void ResetStars () {
		
		for (int i = 0; i < totalBasicLevels; i++) {
			PlayerPrefs.SetInt(basicLevels[i].name + "stars",0);
		}
		for (int i = 0; i < totalAdvancedTutorialLevels; i++) {
			PlayerPrefs.SetInt(advancedTutorialLevels[i].name + "stars",0);
		}
		for (int i = 0; i < totalAdvancedLevels; i++) {
			PlayerPrefs.SetInt(advancedLevels[i].name + "stars",0);
		}
		
		if (PlayerPrefs.GetInt("levelsDisplayed") == 1) UpdateBasicLevels ();
		if (PlayerPrefs.GetInt("levelsDisplayed") == 2) UpdateAdvancedLevels ();
		
	}
	
	public virtual void LevelLoadReady () {
		// loadReady is set false again in Awake each time the screen opens.
		loadReady = true;
	}
	
	public virtual void ReturnToMainMenu () {
		userLevelMenu.SetActiveRecursively(false);
		baseLevelMenu.SetActiveRecursively(true);
	}
	
	public bool reset1 = false;
	public bool reset2 = false;

	public bool editor1 = false;
	public bool editor2 = false;
	
	public GameObject updateDatabase;
	
}
