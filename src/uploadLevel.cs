/*
 * Lets a user upload the level that is open in the editor. InitilizeUpload fills the name field
 * from the editor and the stored user name. SubmitLevel then flattens levelData.tileData into one
 * comma-separated string, posts it with the name and user in a form, and waits up to five seconds
 * for a numeric reply. While the menu is open, two iTween callbacks flip cursorOn, and FixedUpdate
 * draws an "I" cursor after the typed name and keeps input focus on the name field. A reply of 1
 * closes the menu; anything else brings its items back so the user can try again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class uploadLevel : MonoBehaviour
{
	public UITextField levelName;
	public SpriteText levelNameText;
	public SpriteText levelNameDisplayedText;
	
	public SpriteText userName;
	
	public UIManager EZGuiManager;
	public SpriteText uploadLevelStatusText;
	
	public GameObject editMenu4;
	
	/// <summary>
	/// Holds the parsed server reply in SubmitLevel; 1 means accepted, and any other value is shown
	/// as a name clash.
	/// </summary>
	int errorCode;
	
	string username = string.Empty;
	string useremail = string.Empty;
	string formText = string.Empty;
    public TextAsset dataFile;
    string[] badWords;
    
	bool nameInputActive;

	bool cursorActive;
	bool cursorOn;
	float cursorToggle;
	
	bool acceptingInput;
	
	public GameObject ca_userName;
	public SpriteText ca_userNameText;
	public GameObject ca_password;
	public SpriteText ca_passwordText;
	public GameObject ca_email;
	public SpriteText ca_emailText;
	public GameObject ca_emailCheck;
	public SpriteText ca_emailCheckText;
	
	public GameObject objectionableWarning;
	public GameObject nameExistsWarning;
	public GameObject uploadFailWarning;
	
	public GameObject createAccountMenu;
	public GameObject uploadLevelMenu;
	public GameObject keyboard;
	public GameObject enterButton;
	public GameObject uploadLevelMenuItems;
	
	public editorController ec;
	
	string currentMenu;
	GameObject currentField;
	string currentFieldText;
	string currentFieldValue;
	int currentFieldLimit;
	
	bool maskedField;
	bool spaceAllowed;
	bool specialCharAllowed;
	
	string oldcurrentFieldValue;

    public void Start()
    {	
		StartCoroutine(CursorOn());
    }


	public void FixedUpdate() {
	
	// The cursor is drawn by adding an "I" to a copy of the typed text, so levelNameText itself
	// never contains it.
	if (cursorOn) levelNameDisplayedText.Text = levelNameText.Text + "I";
	if (!cursorOn) levelNameDisplayedText.Text = levelNameText.Text;
	
	// Focus is set again on every fixed step, so keys keep going to the name field even if another
	// control takes focus.
	if (UIManager.instance.FocusObject != levelName) UIManager.instance.FocusObject = levelName;

	}
	
	public IEnumerator CursorOn() {
	
		// CursorOn and CursorOff start each other through the tween's oncomplete after 0.3 seconds
		// each, so cursorOn flips about every 0.3 seconds.
		cursorOn = true;
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onupdate","CycleUpdate","oncomplete","CursorOff"));		
		
		yield return null;
	}
	
	
	public void CursorOff() {
	
		cursorOn = false;
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onupdate","CycleUpdate","oncomplete","CursorOn"));

	}
	
	
	public void InitilizeUpload() {
		uploadLevelStatusText.Text = string.Empty;
		// The editor reports "[unsaved]" for a level that was never named, and that text is not
		// offered as an upload name, so all three name texts start blank.
		if (ec.currentLevelName == "[unsaved]") {
			levelNameText.Text = string.Empty;
			levelNameDisplayedText.Text = string.Empty;
			levelName.Text = string.Empty;
		}
		else {
			levelNameText.Text = ec.currentLevelName;
			levelNameDisplayedText.Text = ec.currentLevelName;
			levelName.Text = ec.currentLevelName;
		}
		
		// PlayerPrefs returns an empty string when no user name was stored, and the upload then
		// sends an empty user field.
		userName.Text = PlayerPrefs.GetString("userName");
	
	
	}
	
	public void SubmitLevelEnterRequest() {
	
		StartCoroutine(SubmitLevel());
	
	}

    public IEnumerator SubmitLevel()
    {
    
    // With an empty name the coroutine ends at once; no request is sent and the menu items stay
    // visible.
    if (levelName.Text != string.Empty) {
	
    uploadLevelMenuItems.SetActiveRecursively(false);
    
	    // Tiles are written with x in the outer loop and y in the inner loop, five values per
	    // tile, each followed by a comma, so the string ends in a comma. With maxX 2 and maxY 1 it
	    // holds ten values. Starting from null works because adding null to a string gives an
	    // empty string.
	    string levelDataString = null;
    	for (int x = 0; x < editorController.maxX; x++) {
	    	for (int y = 0; y < editorController.maxY; y++) {
		    	levelDataString = levelDataString+""+levelData.tileData[x,y,0]+","+levelData.tileData[x,y,1]+","+levelData.tileData[x,y,2]+","+levelData.tileData[x,y,3]+","+levelData.tileData[x,y,4]+",";
	    	}
    	}
    	
        WWWForm form = new WWWForm();
        form.AddField("check", "UPLOAD_CHECK_PLACEHOLDER");
        form.AddField("user", userName.Text);
        form.AddField("levelName", levelName.Text);
        form.AddField("levelData", levelDataString);
        
        WWW w = new WWW("http://www.levelserver.example/php/uploadLevel.php", form);

		// The request is checked once per frame until it finishes or five seconds of game time
		// pass.
		float timeOut = Time.time + 5;
		bool loopNow = true;
		while (loopNow) {
			if (w.isDone || timeOut < Time.time) loopNow = false;
			yield return null;
		}

		print("PROCESSED!");
		
		// A timeout and a connection error show the same message, and the menu items come back
		// after two seconds.
		if (timeOut <= Time.time || w.error != null) {
		
			if (timeOut <= Time.time) print("Timed out");
			else print("failed to connect");
		
		w.Dispose();
		uploadLevelStatusText.Text = "Can't connect to database.";
        yield return new WaitForSeconds(2);
        uploadLevelStatusText.Text = string.Empty;
        uploadLevelMenuItems.SetActiveRecursively(true);
        yield break;
		}
		
        
        if (w.error == null)
        {
           	formText = w.text;
            w.Dispose();
            Debug.Log("Error code from login verification: " + formText);
            // A reply that is not a number counts as a refusal (0).
            System.Int32.TryParse(formText, out errorCode);
		}
		
        // On success the message stays for four seconds, then editMenu4 is scaled down to 0.005
        // and this menu object is turned off.
        if (errorCode == 1)
        {
        uploadLevelStatusText.Text = "Success! The level is pending review and should be available soon.";
        yield return new WaitForSeconds(4);
        editMenu4.transform.localScale = new Vector3 (0.005f,0.005f,0.005f);
		gameObject.SetActiveRecursively(false);
        }
        else
        {
        uploadLevelStatusText.Text = "Level name has already been used.";
        yield return new WaitForSeconds(2);
        uploadLevelStatusText.Text = string.Empty;

        uploadLevelMenuItems.SetActiveRecursively(true);
        print ("nope");
        }
        
    }
    }
    
    public void UploadRequest(bool swearCheck)
    {

		uploadLevelMenuItems.SetActiveRecursively(false);
		uploadFailWarning.SetActiveRecursively(false);
		
		print ("SHIP IT");
		
		string levelDataString = null;
    	for (int x = 0; x < editorController.maxX; x++) {
	    	for (int y = 0; y < editorController.maxY; y++) {
		    	levelDataString = levelDataString+""+levelData.tileData[x,y,0]+","+levelData.tileData[x,y,1]+","+levelData.tileData[x,y,2]+","+levelData.tileData[x,y,3]+","+levelData.tileData[x,y,4]+",";
	    	}
    	}
    	
		WaitForUploadResult();
    }

    public void WaitForUploadResult(){
    }
    
       /// <summary>
       /// Casts a ray from the main camera through the screen point and returns the game object of
       /// the first collider it hits, or null if it hits none.
       /// </summary>
       public GameObject PickObject(Vector2 screenPos) {
               Ray ray = Camera.main.ScreenPointToRay(screenPos);
                RaycastHit hitInfo = new RaycastHit();
                return Physics.Raycast(ray, out hitInfo) ? hitInfo.collider.gameObject : null;
        }

}
