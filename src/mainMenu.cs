/*
 * Drives the main menu scene. Start fades the screen in, slides the camera into place, starts the
 * music, and finds or creates the uniBill object and, if ads are enabled, the ads object. Input
 * comes from joystick button 14 in Update, after a 0.75 s delay, and from tap gestures in OnTap.
 * Choosing Play runs PlayerClimbsLadder, which hides the menu, pans the camera and hands control
 * to the player through the ClimbNow message. The donation page and ad removal are driven by state
 * held in uniBill and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds these components when they are missing once this script is attached.
/// </summary>
[RequireComponent(typeof(TapRecognizer))]
[RequireComponent(typeof(ScreenRaycaster))]

public class mainMenu : MonoBehaviour {
	public GameObject uniBill;
	public GameObject uniBillPrefab;
	public uniBill uniBillScript;
	
	public GameObject ads;
	public GameObject adsPrefab;
	public ads adsScript;
	
	public GameObject playButton;
	public GameObject buttonGroup;
	public GameObject donationButton;
	public GameObject optionsButton;
	public GameObject thanksButton;
	public GameObject moreGamesButton;
	public GameObject quitButton;
	/// <summary>
	/// These inspector fields are not read by the code in this class.
	/// </summary>
	public float newVal;
	public string selection;
	public float delayInput;
	public GameObject logo;
	public GameObject cameraObject;
	public Camera theCamera;
	public GameObject music;
	public GameObject player;
	public GameObject playerShadow;
	public bool menuActive;
	public bool upPressed;
	public bool downPressed;
	public GameObject quitMenu;
	public GameObject optionsMenu;
	public GameObject musicObject;
	public AudioClip menuMove;
	public AudioClip menuSelect;
	public fullGameStatus fullGameStatus;
	
	public joystick joystick;
	public bool button1Down;
	
	public GameObject purchaseFailedMenu;
	public bool purchaseFailedMenuActive;
	
	public SpriteText purchaseFailedErrorText;
	
	public SpriteText deletemeText;
	

	
	public GameObject donationPage;
	public GameObject donate_01button;
	public GameObject donate_01ThanksButton;
	public GameObject donate_03button;
	public GameObject donate_03ThanksButton;
	public GameObject donate_10button;
	public GameObject donate_10ThanksButton;
	public GameObject donate_20button;
	public GameObject donate_20ThanksButton;
	
	void OnEnable(){
	}
	
	void OnDisable(){
	}

	// Use this for initialization
	void Awake ()
	{
		// atMainMenu stays "true" until PlayerClimbsLadder sets it to "false" after its
		// half-second wait.
		PlayerPrefs.SetString("atMainMenu", "true");
	}
	
	void Start () {
		
		AudioListener.volume = 1f;
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
		
		// Joystick input in Update is ignored until 0.75 s after start, so the intro animation
		// cannot be skipped into Play.
		delayInput = Time.time + .75f;
		menuActive = true;
		button1Down = false;
		
		
		// The quit button's x is set to the world x at 99% of screen width, so it follows the
		// screen's right edge on any resolution. Its y and z are kept.
		quitButton.transform.localPosition = new Vector3(theCamera.ScreenToWorldPoint(new Vector3(Screen.width * .99f, 3.17f, 0)).x, quitButton.transform.localPosition.y, quitButton.transform.localPosition.z);
		
		selection = "play";
		upPressed = false;
		downPressed = false;
		
		iTween.CameraFadeAdd();
		// StartMusic runs once the fade-in completes.
		iTween.CameraFadeFrom(iTween.Hash("amount", 1f, "time", 0.5f, "oncompletetarget",gameObject, "oncomplete", "StartMusic"));
		// The camera starts at local x -12 and slides in. MoveCameraBack then settles it at 0.29.
		iTween.MoveFrom(cameraObject, iTween.Hash("x", -12, "time", 1, "delay", 0.25f, "islocal", true, "easetype", "easeoutsine", "oncompletetarget",gameObject, "oncomplete", "MoveCameraBack"));
		
		musicObject.audio.volume = 	PlayerPrefs.GetFloat("musicVolume", .5f);
		
		
		
		// An existing object named "uniBill" is reused. A new one is given that name so later
		// lookups find it.
		uniBill = GameObject.Find("uniBill");
	   	if(uniBill == null)
	   	{
	   		uniBill = (GameObject)Instantiate(uniBillPrefab, transform.position, transform.rotation);
	   		uniBill.name = "uniBill";
		}
		uniBillScript = (uniBill)uniBill.GetComponent("uniBill");
		uniBillScript.dormant = false;
		uniBillScript.FindParentObject();
		
		// When donations are full, RepositionButtons swaps the donation button for the thanks
		// button.
		if(uniBillScript.donationsFull){
			RepositionButtons();
		}
		
		uniBillScript.UpdateCamera(theCamera);
		
       	// Ads are requested only while the showAds preference is "true", its default. ShutOffAds
       	// stores "false".
       	if(PlayerPrefs.GetString("showAds", "true") == "true"){
       		ads = GameObject.Find("ads");
		   	if(ads == null)
		   	{
		   		ads = (GameObject)Instantiate(adsPrefab, transform.position, transform.rotation);
		   		ads.name = "ads";
			}
			
			adsScript = (ads)ads.GetComponent("ads");
	
			adsScript.RequestAd();
		}
	}
	
	void MoveCameraBack(){
		iTween.MoveTo(cameraObject, iTween.Hash("x", 0.29f, "time", 0.5f, "islocal", true, "easetype", "easeinoutsine"));
	}
	
	void StartMusic(){
		music.audio.Play();
	}
	
	void Update(){
		
		// GetKey is true on every frame the key is held. The first one quits.
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
		
		if(Time.time > delayInput){
		
		// button1Down turns a held button into a single action. It is cleared only once the button
		// is released after the delay. While the purchase-failed menu is up, the button just
		// dismisses it and makes the menu active again.
		if(Input.GetKey(KeyCode.JoystickButton14)){
			if(purchaseFailedMenuActive){
				if(!button1Down){
					menuActive = true;
					button1Down = true;
					audio.PlayOneShot(menuMove);
					purchaseFailedMenuActive = false;
					purchaseFailedMenu.SetActiveRecursively(false);
				}
			}
			else {
				if(menuActive){
					if(!button1Down){
						button1Down = true;
						// On the joystick, only the "play" selection acts. Start sets it and
						// nothing in this class changes it.
						if(selection == "play"){
							menuActive = false;
							audio.PlayOneShot(menuSelect);
							StartCoroutine(PlayerClimbsLadder());
						}
					}
				}
			}
		}
		else 
			button1Down = false;
		}
		
	}
	
	void OnTap (TapGesture gesture) 
	{
		// This local variable hides the selection field, so taps never read or change the joystick
		// selection.
		GameObject selection = gesture.Selection;
  		if (selection) {
    		if(selection.name == "playButton"){
				// Unlike the joystick path, this branch does not clear menuActive itself.
				// PlayerClimbsLadder clears it on its first line.
				if(menuActive){
					audio.PlayOneShot(menuSelect);
					StartCoroutine(PlayerClimbsLadder());
				}
			}
			if(selection.name == "mmOptionsButton"){
				menuActive = false;
				
				// The play button is scaled to 4 and the menu is deactivated before the options
				// menu opens and receives StartMenu.
				playButton.transform.localScale = new Vector3(4, 4, 4);
				
				audio.PlayOneShot(menuSelect);
				
				optionsMenu.SetActiveRecursively(true);
				optionsMenu.SendMessage("StartMenu");
			}
			if(selection.name == "moreGamesButton"){
				audio.PlayOneShot(menuSelect);
				FlurryAndroid.logEvent("moreGames");
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
				
			}
			if(selection.name == "quitButton"){
				Application.Quit();
				print("QUITTING");
				
			}
		}
	}
	
	IEnumerator PlayerClimbsLadder () {
		menuActive = false;
		logo.SetActive(false);
		playButton.SetActive(false);
		optionsButton.SetActive(false);
		donationButton.SetActive(false);
		thanksButton.SetActive(false);
		moreGamesButton.SetActive(false);
		quitButton.SetActive(false);
		
		iTween.MoveTo(cameraObject, iTween.Hash("x", 2.5f, "time", 1, "islocal", true, "easetype", "easeinoutsine"));

		// The coroutine waits half a second by checking Time.time once per frame while the camera
		// pan runs.
		float delay = Time.time + 0.5f;
		while (delay > Time.time) yield return null;
		PlayerPrefs.SetString("atMainMenu", "false");
		playerShadow.active = false;
		
		player.animation.Play("mainMenuClimb");
		// The climb animation plays once and then the looping "climbing" clip is queued after it.
		// ClimbNow with 1 passes control to the player object.
		player.animation.PlayQueued("climbing");
		player.SendMessage("ClimbNow", 1);
	}
	
	void MakeMenuActive () {
		audio.PlayOneShot(menuMove);
		menuActive = true;
	}
	
	/// <summary>
	/// Setting button1Down stops the button still held on return from firing Play at once. It must
	/// be released first.
	/// </summary>
	void ReturningNow () {
		menuActive = true;
		button1Down = true;
	}
	
	void PurchaseFailed (string error) {
	}
	
	/// <summary>
	/// Casts a ray through the screen point with theCamera and returns the object of the first
	/// collider hit, or null when nothing is hit.
	/// </summary>
	public GameObject PickObject (Vector2 screenPos)
	{
		Ray ray = theCamera.ScreenPointToRay(screenPos);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit))
		{
			GameObject hittedObject = hit.collider.gameObject;
			return hittedObject;
		}
		return null;
	}
	
	/// <summary>
	/// Entries 0 to 3 of uniBill.donationGiven match the four donation tiers. A value above 0 turns
	/// off that button's collider and shows its thanks button. Otherwise the button is enabled and
	/// the thanks button is hidden.
	/// </summary>
	void UpdateDonationPage () {
		
		if(global::uniBill.donationGiven[0] > 0){
			donate_01button.collider.enabled = false;
			donate_01ThanksButton.SetActive(true);
		}
		else{
			donate_01button.collider.enabled = true;
			donate_01ThanksButton.SetActive(false);
		}
		
		if(global::uniBill.donationGiven[1] > 0){
			donate_03button.collider.enabled = false;
			donate_03ThanksButton.SetActive(true);
		}
		else{
			donate_03button.collider.enabled = true;
			donate_03ThanksButton.SetActive(false);
		}
		
		if(global::uniBill.donationGiven[2] > 0){
			donate_10button.collider.enabled = false;
			donate_10ThanksButton.SetActive(true);
		}
		else{
			donate_10button.collider.enabled = true;
			donate_10ThanksButton.SetActive(false);
		}
		
		if(global::uniBill.donationGiven[3] > 0){
			donate_20button.collider.enabled = false;
			donate_20ThanksButton.SetActive(true);
		}
		else{
			donate_20button.collider.enabled = true;
			donate_20ThanksButton.SetActive(false);
		}
	}
	
	public void ShutOffAds () {
		// This acts only while the preference is still "true", so repeated calls remove the ad
		// only once.
		if(PlayerPrefs.GetString("showAds", "true") == "true"){
			PlayerPrefs.SetString("showAds", "false");
			
			adsScript.RemoveAd();
		}
	}
	
	public void RepositionButtons () {
		donationButton.SetActive(false);
		thanksButton.SetActive(true);
	}
	
	void OnDestroy () {
		// adsScript is only set when ads were enabled in Start, so the check skips removal when
		// none was requested.
		if(adsScript != null){
			adsScript.RemoveAd();
		}
	}
	
}
