/*
 * Takes a user name and email, checks them with the login server, and stores a successful login in
 * PlayerPrefs. activeField picks which of the two inputs gets the blinking "I" cursor and the
 * forced input focus on each fixed step. The switch methods change activeField and remove the
 * cursor from the field being left. Once both fields are filled, LoginUser starts CheckPassword,
 * which posts the two fields, waits up to five seconds, and treats a reply of 1 as success.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class userLogin : MonoBehaviour
{
	public UITextField userLoginName;
	public UITextField userLoginEmail;
	public SpriteText userNameText;
	public SpriteText userNameDisplayedText;
	public SpriteText userEmailText;
	public SpriteText userEmailDisplayedText;
	
	/// <summary>
	/// Holds either "userName" or "userEmail"; any other value leaves both fields with no cursor
	/// and no forced focus.
	/// </summary>
	public string activeField;
	public bool cursorOn;
	public UIManager EZGuiManager;
	
	public GameObject userLoginMenuItems;
	public SpriteText loginStatusText;
	public GameObject editMenu4;
	public SpriteText loginText;
	
	int errorCode;
	string username = string.Empty;
	string useremail = string.Empty;
	string formText = string.Empty;
	
    public void Start()
    {	
		StartCoroutine(CursorOn());
		activeField = "userName";
    }
    
    public void Update() {
    }

	public void FixedUpdate() {
	
	switch(activeField) {
	case "userName":
		if (cursorOn) userNameDisplayedText.Text = userNameText.Text + "I";
		if (!cursorOn) userNameDisplayedText.Text = userNameText.Text;
		if (UIManager.instance.FocusObject != userLoginName) UIManager.instance.FocusObject = userLoginName;
		break;
		case "userEmail":
		if (cursorOn) userEmailDisplayedText.Text = userEmailText.Text + "I";
		if (!cursorOn) userEmailDisplayedText.Text = userEmailText.Text;
		if (UIManager.instance.FocusObject != userLoginEmail) UIManager.instance.FocusObject = userLoginEmail;
		break;
	}
	
	}
	
	public void StartLogin() {
	
	loginStatusText.Text = string.Empty;
	userLoginName.Text = string.Empty;
	userLoginEmail.Text = string.Empty;
	userNameText.Text = string.Empty;
	userEmailText.Text = string.Empty;
	}
	
	public IEnumerator CursorOn() {
	
		cursorOn = true;
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onupdate","CycleUpdate","oncomplete","CursorOff"));		
		
		yield return null;
	}
	
	
	public void CursorOff() {
	
		cursorOn = false;
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",0.3f,"onupdate","CycleUpdate","oncomplete","CursorOn"));

	}

	public void SwitchToEmail() {
	activeField = "userEmail";
	// The shown text is reset to the plain value so the field being left keeps no stray cursor.
	userNameDisplayedText.Text = userNameText.Text;
	
	}
	public void SwitchToUserName() {
	activeField = "userName";
	userEmailDisplayedText.Text = userEmailText.Text;
	
	}
	
	public void AcceptEmailInput() {
	
	// An empty name sends the user back to the name field; a name with an empty email does
	// nothing.
	if (userNameText.Text == string.Empty) {
	activeField = "userName";
	userEmailDisplayedText.Text = userEmailText.Text;
	}
	else if (userEmailText.Text != string.Empty) LoginUser();
	
	}
	
	
	public void LoginUser() {
	print("Logging In now!");
	// The coroutine runs up to its first yield at once, so the request is already sent before the
	// menu items are hidden.
	StartCoroutine(CheckPassword());
	userLoginMenuItems.SetActiveRecursively(false);
	loginStatusText.Text = "Logging in...";
	}
	
	public IEnumerator CheckPassword() {
	    WWWForm form = new WWWForm();
        form.AddField("check", "LOGIN_CHECK_PLACEHOLDER");
        form.AddField("username", userLoginName.Text);
        // The email field's text is sent under the form key "passw".
        form.AddField("passw", userLoginEmail.Text);
        
        WWW w = new WWW("https://www.levelserver.example/php/userLogin.php", form);
        
		float timeOut = Time.time + 5;
		bool loopNow = true;
		while (loopNow) {
			if (w.isDone || timeOut < Time.time) loopNow = false;
			yield return null;
		}

		print("PROCESSED!");
		
		if (timeOut <= Time.time || w.error != null) {
		
			if (timeOut <= Time.time) print("Timed out");
			else print("failed to connect");
		
		w.Dispose();
		loginStatusText.Text = "Can't connect to database.";
        yield return new WaitForSeconds(2);
        loginStatusText.Text = string.Empty;
        userLoginMenuItems.SetActiveRecursively(true);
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
		
        if (errorCode == 1)
        {
        print("YES!");
        loginStatusText.Text = "Success!";
        // Saves the flag, name and email; uploadLevel's InitilizeUpload later reads the name from
        // here.
        PlayerPrefs.SetInt("loggedIn",1);
        PlayerPrefs.SetString("userName",userLoginName.Text);
        PlayerPrefs.SetString("userEmail",userLoginEmail.Text);
        // After one second editMenu4 is scaled down to 0.005, the login label changes to "LOG
        // OUT", and this menu object is turned off.
        yield return new WaitForSeconds(1);
        editMenu4.transform.localScale = new Vector3 (0.005f,0.005f,0.005f);
        loginText.Text = "LOG OUT";
        gameObject.SetActiveRecursively(false);
        }
        else
        {
        // Any reply other than 1, including one that is not a number, is reported as a bad name or
        // email.
        loginStatusText.Text = "Invalid user name and/or email.";
        yield return new WaitForSeconds(2);
        loginStatusText.Text = string.Empty;
        userLoginMenuItems.SetActiveRecursively(true);
        print ("nope");
        }
        
	}
}
