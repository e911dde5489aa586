/*
 * Handles a single password field. When the text field commits, the entered text is posted to one
 * of two server scripts chosen by passwordForGame, and the numeric reply decides the outcome. A
 * reply of 1 hides the invalid message, stores the password in PlayerPrefs and loads the loader or
 * editor scene asynchronously while showing a percentage. Any other reply shows the invalid
 * message with a scale-in tween. Start must register the commit delegate and focus the field
 * before any input is handled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class password : MonoBehaviour
{
	public UITextField txtField;
	public GameObject loadingText;
	public SpriteText loadingPercentText;
	public GameObject invalidText;
	public bool passwordForGame;
	
	public string website = "http://localhost";
	public GUISkin Skin; // GUISkin to use	
	public GUIStyle RequiredText;
	
	public Texture ImgLogin; // Texture to use for the login window	
	public Texture ImgNew; // Texture to use for the create an account window
	
	
	public Rect ChoiceArea = new Rect(0, 0, 400, 400);
	// GUI Region for the login and create account choices
	public Rect LoginArea = new Rect(0, 0, 400, 400);
	// GUI Region for the login window
	public Rect CreateArea = new Rect(0, 0, 400, 400);
	// GUI Region for the create account window
	public Rect DetailsArea = new Rect(0, 0, 400, 400);
	// GUI Region for the create account and details window
	public Rect WaitingArea = new Rect(0, 0, 150, 60);
	// GUI Region for the waiting window
	
	public string[] ErrorMessages; // Error response messages
	public twoStrings[] Info; // store array for details form
	
	private string inputError; // error from the login/create forms	
	private int errorCode = 0; // error received back from the server
	private eWindowMode _mode = eWindowMode.Choice; // current active window
	
	
	//------Starting Variables-----//
	
	private string username = string.Empty;
	
	private string fk = string.Empty;
	
	private string formText = string.Empty;
	
	
	
	void Start()
	{
		txtField.SetCommitDelegate( MyCommitDelegate );
		
		UIManager.instance.FocusObject = txtField;
		
		txtField.Text = string.Empty;
	}
	
	
	void Update()
	{
	}
	
	
	public void MyCommitDelegate( IKeyFocusable field )
	{
		print("and...");
		StartCoroutine( CheckPassword() );
	}
	
	
	public IEnumerator CheckPassword()
	{
		WWWForm form = new WWWForm();
		form.AddField( "passw", txtField.Text );
		
		WWW w;
		
		if (passwordForGame == true)
		{
			w = new WWW(	"http://www.studio.example/bbb/php/stblogin.php", form);
		}
		else
		{
			w = new WWW(	"http://www.studio.example/bbb/php/editorlogin.php", form);
		}
		
		yield return w;
		
		// A failed request ends the coroutine here, leaving the invalid and loading texts as they
		// were.
		if ( w.error != null ) yield break;
		
		formText = w.text;
		w.Dispose();
		Debug.Log ("Error code from login verification: " +formText);
		
		// The reply must be an integer string; anything else makes int.Parse throw, and the
		// coroutine stops before either outcome is shown.
		errorCode = int.Parse ( formText );
		
		if ( errorCode == 1 )
		{
			invalidText.active = false;
			print ("YES!");
			loadingText.SetActiveRecursively(true);
			
			PlayerPrefs.SetString( "databasePassword", txtField.Text );
			
			if (passwordForGame == true)
			{
				StartCoroutine( LoadLevel ("loader") );
			}
			else
			{
				StartCoroutine( LoadLevel ("editor") );
			}
		}
		else
		{
			invalidText.active = true;
			iTween.ScaleFrom( invalidText, iTween.Hash( "scale", new Vector3(0, 0, 0), "time", .5f, "islocal", true, "easetype", "easeoutback" ) );
			print ("nope");
		}
	}
	
	
	public IEnumerator LoadLevel(string scene)
	{
		AsyncOperation async = Application.LoadLevelAsync(scene);
		loadingText.SetActiveRecursively(true);
		
		while (!async.isDone) {
			// Progress is a fraction, so 0.456 is shown as 46%.
			loadingPercentText.Text = "" + Mathf.RoundToInt(async.progress * 100) + "%";
			yield return null;
		}
	}

}
