/*
 * Turns touch and Escape-key input into player steering, camera zoom, menu changes and level
 * reloads for a level scene. FingerGestures events arrive in OnFingerDown, OnFingerMove,
 * OnFingerUp and OnTap, and each handler picks its action by the name of the object under the
 * finger. The handlers share per-finger ownership fields, so a finger that starts on the
 * controller, the zoom bar or the drag handle keeps driving that control until it lifts.
 * Controller buttons set playerController direction flags and light arrow buttons. Other taps
 * become action or crate presses, and menu taps pause, resume or reload through LoadLevel. Start
 * must run first: it lays out the HUD, restores saved settings and starts FindPlayer, which fills
 * playerController.
 */
using UnityEngine;
using System.Collections;

// This component requires all components defined below :
[System.Serializable]
[RequireComponent( typeof( FingerDownDetector ) )]
[RequireComponent( typeof( FingerUpDetector ) )]
[RequireComponent( typeof( FingerMotionDetector ) )]
[RequireComponent( typeof( TapRecognizer ) )]
[RequireComponent( typeof( ScreenRaycaster ) )]
public class touchInput : MonoBehaviour
{
	/// <summary>
	/// Shows the controller finger while it is down and is cleared to an empty string when that
	/// finger lifts.
	/// </summary>
	public SpriteText deletemeText;
	public playerController playerController;
	public GameObject updateDatabase;
	
	//arrows
	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public GameObject button5;
	public GameObject button6;
	public GameObject button7;
	public GameObject button8;
	public GameObject crateButton;
	public GameObject actionButton;
	
	public Camera HUDcamera;
	public GameObject playerObject;
	
	public GameObject waypointsObject;
	public GameObject waypointObject;
	public GameObject cursor;

	/// <summary>
	/// Receives zoom values between 0 and 1 through UpdateZoom. Its zoomScale is saved to
	/// "currentZoom" before a retry so the reloaded level keeps the same zoom.
	/// </summary>
	public camera cameraScript;
	/// <summary>
	/// Pinch zoom value, restored from "currentZoom" (default 0.1) in Start and kept within 0 to 1
	/// by PinchUpdate.
	/// </summary>
	public float zoom;
	public GameObject zoomBar;
	public GameObject zoomButton;
	
	public gc gc;
	public GameObject gameController;
	public GameObject gameControllerScale;
	
	/// <summary>
	/// Bounds for dragging the controller, set in Start as offsets from the HUD camera.
	/// OnFingerDown and OnFingerMove clamp dragController and directionController to them.
	/// </summary>
	private float dragMinX;
	private float dragMaxX;
	private float dragMinY;
	private float dragMaxY;
	
    public GameObject inGameMenu;
    public GameObject inGameControlsMenu;
    public GameObject nonControlsMenuGroup;
	
	public GameObject directionControllerGroup;
	public GameObject dragController;
	
	public GameObject zoomGroup;
	public GameObject optionButtons;
	
	public GameObject mainMenu;
	
	public GameObject loadingText;
	public SpriteText loadingPercentText;
	
	public SpriteText levelSelectText;
	public levelData levelDataScript;
	
	public GameObject controllerStick;
	public GameObject quitMenu;
	
	/// <summary>
	/// Raised by TappedTransporter while OnFingerDown is still running, read straight after, and
	/// cleared at the end of that same handler.
	/// </summary>
	public static bool transporterTapped = false;
	
	public int[] fingerTask;
	
	/// <summary>
	/// The three finger fields record which finger owns the controller drag, the zoom bar and the
	/// controller buttons. OnFingerMove and OnFingerUp match fingers to them by reference, and
	/// OnFingerUp sets each one back to null.
	/// </summary>
	private FingerGestures.Finger currentDragFinger = null;
	private FingerGestures.Finger currentZoomFinger = null;
	private FingerGestures.Finger controllerDragFinger = null;
	
	public int fingerInput;
	
	public GameObject actionSquare;
	public GameObject controllerSquare;
	
    /// <summary>
    /// Values 1 to 8 run clockwise from up, the same order ControllerUpdate and TurnOffButton use
    /// for controllerButton1 to 8 and button1 to 8.
    /// </summary>
    private int up = 1;
    private int upRight = 2;
    private int right = 3;
    private int downRight = 4;
    private int down = 5;
    private int downLeft = 6;
    private int left = 7;
    private int upLeft = 8;
    
    private int startTap = 0;
    private int startComputerPress = 1;
    private int startCratePickUp = 2;
    private int startCrateDrop = 3;
	
    private bool upPressed = false;
    private bool upRightPressed = false;
    private bool rightPressed = false;
    private bool downRightPressed = false;
    private bool downPressed = false;
    private bool downLeftPressed = false;
    private bool leftPressed = false;
    private bool upLeftPressed = false;
    
    /// <summary>
    /// Number (1 to 8) of the arrow button drawn at full alpha, or 0 when none is. A lit button is
    /// dimmed before another one is lit.
    /// </summary>
    private int buttonLit = 0;
	
	/// <summary>
	/// Only one finger can steer at a time; OnFingerDown claims this finger only while it is null.
	/// </summary>
	private FingerGestures.Finger controllerFinger = null;
	private bool controllerVisibleCheck = true;
	
    private bool makingWaypoints = false;
	
	public static Vector2 currentWaypoint;
	
	private bool pinchInProgress;
	private int screenHeight;
	
	public static Vector2 controllerStart;
	public static Vector2 controllerDrag;
	public static int directionFound;
	
	/// <summary>
	/// Finger height mapped to a zoom value from 0 to 1; see OnFingerDown for the mapping.
	/// </summary>
	private float zoomTap;
	private int startingFingerIndex;
	private Vector2 startingFingerPosition;
	/// <summary>
	/// While true, retry requests from OnFingerDown, OnTap and RetryLevel are ignored. Start sets
	/// it, EndRestarting clears it after the opening one-second tween, and every reload sets it
	/// again.
	/// </summary>
	private bool restarting;
	
	public static GameObject goToTransport;
	
	private bool menuActive;
	public GameObject menuRequestButton;
	public GameObject menuButtons;
	public GameObject menuButtonsGroup;
	
	/// <summary>
	/// The finger whose tap last went down the gameplay action path of OnFingerDown; Start resets
	/// it to null.
	/// </summary>
	public FingerGestures.Finger tapProcessed;
	public float threshold;
	public GameObject directionController;
	private bool draggingController;
	private bool quitMenuActive;
	
	public AudioClip menuMove;
	public AudioClip menuSelect;
	
	public joystick joystick;
	
	public bool button3Down;
	public bool button4Down;
	/// <summary>
	/// True for about one second after Start; DelayMenuNow lowers it.
	/// </summary>
	public bool delayMenu;
	
	public virtual void Start()
	{
		// Starts the one-second delayMenu window.
		StartCoroutine(DelayMenuNow());
		Vector3 temp;
		Vector3 temp2;
		//zoom
		temp = HUDcamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.021f, 15, 0.600f));
		zoomBar.transform.position = (temp.x*Vector3.right)+(zoomBar.transform.position.y*Vector3.up)+(zoomBar.transform.position.z*Vector3.forward);
		
		temp2 = HUDcamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.021f, 15, 0.589f));
		zoomButton.transform.position = (temp2.x*Vector3.right)+(zoomButton.transform.position.y*Vector3.up)+(zoomButton.transform.position.z*Vector3.forward);
		
		// The option buttons line up with the zoom knob's x.
		optionButtons.transform.position = (temp2.x*Vector3.right)+(optionButtons.transform.position.y*Vector3.up)+(optionButtons.transform.position.z*Vector3.forward);
		
		temp = HUDcamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.756f, Screen.height * 0.7f, 0.89f));
		// The menu group's local x becomes the world x at 75.6% of the screen width, taken
		// relative to the HUD camera.
		menuButtonsGroup.transform.localPosition = new Vector3(temp.x - HUDcamera.transform.position.x, menuButtonsGroup.transform.localPosition.y, menuButtonsGroup.transform.localPosition.z);
		
		// Two opposite corners, at (5%, 70%) and (95%, 10%) of the screen, are converted at depth
		// 0.635 into offsets from the HUD camera. The y values get the same +0.045 that the drag
		// handlers add, so the clamp compares like values. On a 1000 px wide screen the corners
		// sit at x = 50 px and x = 950 px.
		temp = HUDcamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.05f, Screen.height * 0.7f, 0.635f));
		
		dragMinX = temp.x - HUDcamera.transform.position.x;
		dragMaxY = temp.y - HUDcamera.transform.position.y+ 0.045f;
		temp = HUDcamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, Screen.height * 0.1f, 0.635f));

		dragMaxX = temp.x - HUDcamera.transform.position.x;
		dragMinY = temp.y - HUDcamera.transform.position.y+ 0.045f;
		
		// -1000 is the "never saved" default. Without a saved value the controller keeps its scene
		// position; OnFingerUp saves both axes when a drag ends.
		if (PlayerPrefs.GetFloat("controllerX", -1000) != -1000) {				
			directionController.transform.localPosition = new Vector3(PlayerPrefs.GetFloat("controllerX"), directionController.transform.localPosition.y, directionController.transform.localPosition.z);
		}
		if (PlayerPrefs.GetFloat("controllerY", -1000) != -1000) {			
			directionController.transform.localPosition = new Vector3(directionController.transform.localPosition.x, PlayerPrefs.GetFloat("controllerY"), directionController.transform.localPosition.z);
		}
		
		
		
		// Ownership fields start empty so no finger left over from a previous scene matches the
		// handlers' reference comparisons.
		makingWaypoints = false;
		
        controllerFinger = null;
        currentZoomFinger = null;
		controllerDragFinger = null;
        currentDragFinger = null;
        pinchInProgress = false;
		screenHeight = Screen.height;

		startTap = 0;
		fingerInput = -1;
		tapProcessed = null;
		
		menuActive = false;
		quitMenuActive = false;
		button3Down = false;
        button4Down = false;
		
		dragController.SetActive(false);
		
				
		// A saved "small" setting is applied here at scale 1. For "large" the scene's own scale is
		// kept; controlsLargeButton sets 1.65 at runtime.
		if (PlayerPrefs.GetString("controllerScale", "large") == "small") {
			gameControllerScale.transform.localScale = new Vector3(1,1,1);
		}
		
		directionFound = 0;
		
		// The iTween value runs from 1 to 0 over one second. UpdateItween receives each step and
		// does nothing, and EndRestarting runs when it ends, so retry taps in the first second are
		// ignored.
		restarting = true;
		
		transporterTapped = false;
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "UpdateItween", "oncomplete", "EndRestarting"));
		
		// "zoomX" is 1 or -1 and mirrors the bar and knob to the other side. It is saved when the
		// bar is tapped while gameplay is paused.
		zoomBar.transform.localPosition = new Vector3((zoomBar.transform.localPosition.x*PlayerPrefs.GetFloat("zoomX", 1)), zoomBar.transform.localPosition.y, zoomBar.transform.localPosition.z);
		zoomButton.transform.localPosition = new Vector3((zoomButton.transform.localPosition.x*PlayerPrefs.GetFloat("zoomX", 1)), zoomButton.transform.localPosition.y, zoomButton.transform.localPosition.z);
		
		zoom = PlayerPrefs.GetFloat("currentZoom", 0.1f);
		
		// playerController may still be null until FindPlayer finds the player object.
		StartCoroutine(FindPlayer());
		
		// A level played is recorded as it starts; the editor's test plays are not.
		if (PlayerPrefs.GetString("editorInUse", "false") == "false") updateDatabase.SendMessage("UpdateDatabase");
	}
    
	public virtual void Update()
	{	
		// Escape goes back one menu level. From the controls submenu it returns to the in-game
		// menu. With no menu open it pauses and opens the in-game menu. With the in-game menu open
		// it closes it and resumes play.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (inGameControlsMenu.active) {
                audio.PlayOneShot(menuSelect);
				inGameControlsMenu.SetActiveRecursively(false);
				inGameMenu.SetActive(true);
				nonControlsMenuGroup.SetActiveRecursively(true);

			} else if (!inGameMenu.active) {
				gc.inputActive = false;
				gc.PauseGameplay();
                audio.PlayOneShot(menuMove);
				inGameMenu.SetActive(true);
				inGameMenu.SendMessage("StartMenu");
			} else {
				gc.inputActive = true;
				gc.UnpauseGameplay();
				audio.PlayOneShot(menuMove);
				inGameMenu.SetActive(false);
			}
		}
	}
    
    
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
	}

    /// <summary>
    /// Handles the first touch of a finger, chosen by the name of the object it hit; a touch on
    /// nothing is ignored.
    /// </summary>
    public virtual void OnFingerDown( FingerDownEvent e )
	{
		if (e.Selection == null) {
			return;
		}
		string objName = e.Selection.name;
		// Any touch on a controller button stops solution playback. The finger is claimed only if
		// no finger owns the controller, gameplay is not paused and playerStatus is not 6.
		// controllerButton0 claims the finger, but ControllerUpdate does nothing for it, so the
		// player steers only after the finger slides onto an arrow.
		if (objName == "controllerButton0" ||
            objName == "controllerButton1" ||
            objName == "controllerButton2" ||
            objName == "controllerButton3" ||
            objName == "controllerButton4" ||
            objName == "controllerButton5" ||
            objName == "controllerButton6" ||
            objName == "controllerButton7" ||
            objName == "controllerButton8"){
			if (playerController.playingSolution) {
				playerController.StopPlayingSolution();
			}
            if ((controllerFinger == null) && (!gc.gameplayPaused) && (playerController.playerStatus != 6)){
				startingFingerPosition = e.Finger.Position;
		        controllerFinger = e.Finger;
				deletemeText.Text = "" + controllerFinger;
                ControllerUpdate(e.Selection.name);
            }			
		} else if (objName == "zoomBar") {
			if (!gc.gameplayPaused) {
				currentZoomFinger = e.Finger;
				// The height fraction is clamped to 0.08 to 0.48, then shifted and scaled into 0
				// to 1. On a 1000 px tall screen a touch at y = 280 gives 0.28, then (0.28 - 0.08)
				// * 2.5 = 0.5, and the knob moves to -0.023 + 0.111 * 0.5 = 0.0325. Touches below
				// 8% or above 48% of the screen height pin the value to 0 or 1.
				zoomTap = e.Finger.Position.y/Screen.height;
				zoomTap = (Mathf.Clamp(zoomTap,0.08f,0.48f)-0.08f)*2.5f;
				zoomButton.transform.localPosition = new Vector3(zoomButton.transform.localPosition.x, -0.023f+0.111f*zoomTap, zoomButton.transform.localPosition.z);
				cameraScript.UpdateZoom(zoomTap);
				
			} else {
				// While paused, a tap on the bar swaps the bar and knob to the other side by
				// negating their x and saves the new side. A bar at x = 0 stays put and saves 1.
				zoomBar.transform.localPosition = new Vector3((zoomBar.transform.localPosition.x*-1), zoomBar.transform.localPosition.y, zoomBar.transform.localPosition.z);
				zoomButton.transform.localPosition = new Vector3((zoomButton.transform.localPosition.x*-1), zoomButton.transform.localPosition.y, zoomButton.transform.localPosition.z);
				if (zoomBar.transform.localPosition.x >= 0) {
					PlayerPrefs.SetFloat("zoomX",1);
				} else if (zoomBar.transform.localPosition.x <= 0) {
					PlayerPrefs.SetFloat("zoomX",-1);
				}
			}
		} else if ((objName == "retryButton") || (objName == "mmButton") || (objName == "pauseButton")) {
            
        } else if (objName == "menuRequestButton") {
        	// Toggles the slide-out menu over half a second. Closing moves the buttons off to
        	// -0.29 and deactivates them only when the move ends, through HideMenuButtons. Opening
        	// activates them first so the slide-in can be seen. The request button's x scale flips
        	// between 0.02 and -0.02 to mirror it.
        	if (menuActive) {
        		menuActive = false;
	            iTween.MoveTo(menuRequestButton, iTween.Hash("x", -0.25f, "time", .5f, "islocal", true, "easetype", "easeoutback"));
		        iTween.ScaleTo(menuRequestButton, iTween.Hash("x", 0.02f, "time", 0.5f, "islocal", true, "easetype", "easeoutback"));
	            iTween.MoveTo(menuButtons, iTween.Hash("x", -0.29f, "time", .5f, "islocal", true, "easetype", "easeoutback", "oncompletetarget", this.gameObject, "oncomplete", "HideMenuButtons"));	            
        	} else {
        		menuActive = true;
        		iTween.MoveTo(menuRequestButton, iTween.Hash("x", -0.228f, "time", .5f, "islocal", true, "easetype", "easeoutback"));
		        iTween.ScaleTo(menuRequestButton, iTween.Hash("x", -0.02f, "time", 0.5f, "islocal", true, "easetype", "easeoutback"));
        		menuButtons.SetActiveRecursively(true);
	            iTween.MoveTo(menuButtons, iTween.Hash("x", -0.228f, "time", .5f, "islocal", true, "easetype", "easeoutback"));
        	}
        } else if (objName == "nextLevelButton") {
			// The next level starts at the default zoom of 0.1 instead of the current one.
			PlayerPrefs.SetFloat("currentZoom", 0.1f);
			gc.loadingMessage.active = true;
            if (levelData.playingCustomLevel) {
            	gc.PlayNextCustomLevel();
            } else {
            	gc.PlayNewLevel();
            }
		} else if (objName == "retryLevelButton") {
            // The same reload steps as RetryLevel: the current zoom is saved first so "testLevel"
            // reopens at the same zoom.
            if (!restarting) {
                PlayerPrefs.SetFloat("currentZoom", cameraScript.zoomScale);
    			restarting = true;
    			gc.loadingMessage.active = true;
    			iTween.Destructor();
    			StartCoroutine(LoadLevel("testLevel"));
            }
        } else if (objName == "dragController") {
			controllerDragFinger = e.Finger;
			// The finger's screen point becomes an offset from the HUD camera, with y raised by
			// 0.045, and is clamped to the drag bounds. The handle and the controller get the same
			// x and y but different depths (0.635 and 0.64).
			Vector3 holder = HUDcamera.ScreenToWorldPoint(new Vector3(e.Finger.Position.x, e.Finger.Position.y, 0.635f));
			dragController.transform.localPosition = new Vector3(Mathf.Clamp(holder.x - HUDcamera.transform.position.x, dragMinX, dragMaxX), Mathf.Clamp(holder.y - HUDcamera.transform.position.y+ 0.045f, dragMinY, dragMaxY), 0.635f);
			directionController.transform.localPosition = new Vector3(Mathf.Clamp(holder.x - HUDcamera.transform.position.x, dragMinX, dragMaxX), Mathf.Clamp(holder.y - HUDcamera.transform.position.y+ 0.045f, dragMinY, dragMaxY), 0.64f);
		} else {
            // Any other touch is a gameplay action. It needs gameplay unpaused and both
            // playerController and gc set, since playerController stays null until FindPlayer
            // succeeds.
            if (!gc.gameplayPaused && this.playerController && this.gc) {
	            if (playerController.playingSolution) {
	            	playerController.StopPlayingSolution();
	            }
	            // x and y are the player's tile, so the checks below look at the tile the player
	            // stands on, not the tile that was touched.
	            int x = playerController.playerX;
	            int y = playerController.playerY;
	
	            if (gc.joystickActive) {
	                gc.joystickActive = false;
	            }
	            tapProcessed = e.Finger;
	            // A tapped transporter tells TappedTransporter whether it is the player's own.
	            if (objName == "transporter") e.Selection.SendMessage("TappedTransporter");
	            // The first matching case sets one press flag. In order: a transporter under the
	            // player is tapped; a crate is available and none is held (pick up); tile type 7,
	            // 12, 21 while holding a crate, or above 21 and below 28 (action); otherwise,
	            // while holding a crate, drop it.
	            if (transporterTapped) {
	                playerController.actionButtonPressed = true;
	            } else if ((playerController.crateAvailable) && (playerController.crateOwned == null)) {
	                playerController.crateButtonPressed = true;
	            } else if (gc.tileData[x,y,0] == 7) {
	                playerController.actionButtonPressed = true;
	            } else if (gc.tileData[x,y,0] == 12) {
	                playerController.actionButtonPressed = true;
	            } else if ((gc.tileData[x,y,0] == 21) && (playerController.crateOwned)) {
	            	//winning with crate
	            	playerController.actionButtonPressed = true;
	            } else if ((gc.tileData[x,y,0] > 21) && (gc.tileData[playerController.playerX,playerController.playerY,0] < 28)) {
	                playerController.actionButtonPressed = true;
	            } else if ((playerController.crateOwned != null)){
	                // Holding a crate on tile type 20, or on tile type 15 whose layer 3 is 1, does
	                // nothing, so the crate is not dropped there.
	                if ((gc.tileData[playerController.playerX,playerController.playerY,0] == 20) || //transporter
	                     ((gc.tileData[x,y,0] == 15) && (gc.tileData[x,y,3] == 1))) { //door
	                    //do nothing, no action we wanna do here
	                } else {
	                    playerController.crateButtonPressed = true;
	                }
	            }
	            // Cleared so a later tap cannot reuse this tap's transporter result.
	            transporterTapped = false;
			}
        }
    }

    /// <summary>
    /// Ends whichever control the lifted finger owned. Fingers that own nothing are ignored.
    /// </summary>
    public virtual void OnFingerUp( FingerUpEvent e )
	{
		FingerGestures.Finger finger = e.Finger;
        
        // Releasing the controller clears all four direction flags, refreshes the arrow,
        // re-centres the stick and dims the lit button.
        if (finger == controllerFinger) {
            deletemeText.Text = "";
            controllerFinger = null;
            playerController.upPressed = false;
            playerController.rightPressed = false;
            playerController.downPressed = false;
            playerController.leftPressed = false;
            playerController.UpdateDirectionArrow();
			controllerStick.transform.localPosition = new Vector3(0,0,0);
			if (buttonLit != 0) {
                TurnOffButton(buttonLit);
                buttonLit = 0;
            }
        } else if (finger == currentZoomFinger) {
            currentZoomFinger = null;
		} else if (finger == controllerDragFinger) {
			controllerDragFinger = null;
			// Saved so Start can restore the controller's dragged position next time.
			PlayerPrefs.SetFloat("controllerX", directionController.transform.localPosition.x);
			PlayerPrefs.SetFloat("controllerY", directionController.transform.localPosition.y);
        }
	}
	
    public virtual void OnFingerMove( FingerMotionEvent e )
	{
		FingerGestures.Finger finger = e.Finger;

		// A steering finger that slides onto another button changes direction at once. Sliding
		// onto nothing or onto another object keeps the last direction until the finger lifts.
		if (finger == controllerFinger) {
			string objName = e.Selection ? e.Selection.name : "";
            if ((objName == "controllerButton0") ||
                (objName == "controllerButton1") ||
                (objName == "controllerButton2") ||
                (objName == "controllerButton3") ||
                (objName == "controllerButton4") ||
                (objName == "controllerButton5") ||
                (objName == "controllerButton6") ||
                (objName == "controllerButton7") ||
                (objName == "controllerButton8")) {
                if (!gc.gameplayPaused && playerController.playerStatus != 6) {
                	ControllerUpdate(e.Selection.name);
                }
            }
		} else if (finger == controllerDragFinger) {
			// Same mapping and clamping as the drag start in OnFingerDown, using the moved
			// position.
			Vector3 holder = HUDcamera.ScreenToWorldPoint(new Vector3(e.Position.x, e.Position.y, 0.635f));
			dragController.transform.localPosition = new Vector3(Mathf.Clamp(holder.x - HUDcamera.transform.position.x, dragMinX, dragMaxX), Mathf.Clamp(holder.y - HUDcamera.transform.position.y+ 0.045f, dragMinY, dragMaxY), 0.635f);
			directionController.transform.localPosition = new Vector3(Mathf.Clamp(holder.x - HUDcamera.transform.position.x, dragMinX, dragMaxX), Mathf.Clamp(holder.y - HUDcamera.transform.position.y+ 0.045f, dragMinY, dragMaxY), 0.64f);
        } else if (finger == currentZoomFinger) {
			// While paused, moves of the zoom finger are ignored, but the finger stays the zoom
			// finger.
			if (!gc.gameplayPaused) {
			zoomTap = e.Position.y/Screen.height;
			zoomTap = (Mathf.Clamp(zoomTap,0.08f,0.48f)-0.08f)*2.5f;
			zoomButton.transform.localPosition = new Vector3(zoomButton.transform.localPosition.x, -0.023f+0.111f*zoomTap, zoomButton.transform.localPosition.z);
			cameraScript.UpdateZoom(zoomTap);
			}
        }
	}	
    public virtual void OnTap( TapGesture gesture )
	{
        // Handles completed taps on menu objects by name; a tap on nothing is ignored.
        GameObject obj = gesture.Selection;
        if (obj)
        {
            // The solution is stored under "s_" plus the current level name; when none is stored
            // the menu stays open and nothing is queued. Otherwise the level restarts and plays it
            // back. It is not offered while the editor is in use.
            if ((obj.name == "showSolutionText") && (PlayerPrefs.GetString("editorInUse", "false") == "false")) {
				audio.PlayOneShot(menuSelect);
				string solutionHolder = PlayerPrefs.GetString("s_"+PlayerPrefs.GetString("currentLevel", ""),"");
				if (!string.IsNullOrEmpty(solutionHolder)) {
                    PlayerPrefs.SetString("solution", solutionHolder);
                    PlayerPrefs.SetInt("playSolution", 1);
					// RetryLevel does nothing while restarting is true, so in the first second
					// after Start the menu closes and the solution is stored, but no reload
					// happens yet.
					inGameMenu.SetActiveRecursively(false);			
					RetryLevel();
				}
            } else if ((obj.name == "restartLevelText") || (obj.name == "retryButton")) {
            	// The menu is hidden even when the restart is ignored because restarting is still
            	// true.
            	inGameMenu.SetActiveRecursively(false);
            	if (!restarting) {
					audio.PlayOneShot(menuMove);
					restarting = true;
	                
	                PlayerPrefs.SetFloat("currentZoom", cameraScript.zoomScale);
	                gc.loadingMessage.active = true;
	                iTween.Destructor();
	                StartCoroutine(LoadLevel("testLevel"));
                }            
            } else if (obj.name == "mmButton" || obj.name == "pauseButton") {
                // Stops input and pauses gameplay before opening the in-game menu, as Escape does.
                gc.inputActive = false;
                gc.PauseGameplay();
                audio.PlayOneShot(menuMove);
                inGameMenu.SetActiveRecursively(true);
                inGameMenu.SendMessage("StartMenu");
            } else if (obj.name == "doneText" || obj.name == "continueText") {
                audio.PlayOneShot(menuSelect);
                // Resumes play by sending UnpauseGameplay to the gameController object, then hides
                // the menu.
                gameController.SendMessage("UnpauseGameplay");
                inGameMenu.SetActiveRecursively(false);
            } else if (obj.name == "controlsText") {
                audio.PlayOneShot(menuSelect);
                inGameMenu.SetActiveRecursively(false);
				// The non-controls group is hidden separately so only the controls submenu stays
				// visible.
				nonControlsMenuGroup.SetActiveRecursively(false);
                inGameControlsMenu.SetActiveRecursively(true);
			} else if (obj.name == "controlsAdjustDoneButton") {
					audio.PlayOneShot(menuSelect);
					inGameControlsMenu.SetActiveRecursively(false);
					inGameMenu.SetActiveRecursively(true);
					nonControlsMenuGroup.SetActiveRecursively(true);
			} else if (obj.name == "controlsLargeButton") {
				PlayerPrefs.SetString("controllerScale", "large");
				// Saved so Start can restore the choice; 1.65 is the large scale and 1 the small
				// one.
				gameControllerScale.transform.localScale = new Vector3(1.65f, 1.65f, 1.65f);
			} else if (obj.name == "controlsSmallButton") {
				PlayerPrefs.SetString("controllerScale", "small");
				gameControllerScale.transform.localScale = new Vector3(1, 1, 1);
            } else if (obj.name == "levelSelectText") {
            audio.PlayOneShot(menuSelect);
					inGameMenu.SetActiveRecursively(false);
					iTween.Destructor();
                    
                    PlayerPrefs.SetFloat("currentZoom", 0.1f);
                    
			// AudioListener.volume is global, so all sound stays muted across the scene change
			// unless something sets the volume again.
			AudioListener.volume = 0;
					
					// With the editor in use, leaving returns to the "editor" scene and clears
					// gc.gameplayPaused; otherwise it loads "loader".
					if (PlayerPrefs.GetString("editorInUse", "false") == "true") {
						gc.loadingMessage.active = true;
						StartCoroutine(LoadLevel("editor"));
						gc.gameplayPaused = false;	
					} else {
						StartCoroutine(LoadLevel("loader"));
					}
			} else if (obj.name == "uploadButton") {
					
			}         
        }
	}
    
    /// <summary>
    /// The transporter's GameObject is compared by reference with the tile object at the player's
    /// position; the result waits in transporterTapped for OnFingerDown.
    /// </summary>
    public virtual void TappedTransporter( GameObject transporter )
    {
        // Only the transporter the player stands on takes him, as the action button does there.
        transporterTapped = (gc.tileObject[playerController.playerX, playerController.playerY] == transporter);
    }
    
    /// <summary>
    /// Lights the arrow named by objName. A different button that was lit is first passed to
    /// TurnOffButton, which dims it and clears its direction flags. ControllerUpdate calls this
    /// after clearing all flags and before setting the new ones, so this clearing never removes the
    /// new direction. Sliding from button 2 to button 3 dims button 2 to alpha 0.4, sets buttonLit
    /// to 3 and draws button 3 at alpha 1.
    /// </summary>
    public virtual void ProcessFingerInput( string objName )
    {
        if (objName == "controllerButton1") {
            if (buttonLit != 1) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 1;
            }
            button1.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton2") {
            if (buttonLit != 2) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 2;
            }
            button2.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton3") {
            if (buttonLit != 3) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 3;
            }
            button3.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton4") {
            if (buttonLit != 4) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 4;
            }
            button4.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton5") {
            if (buttonLit != 5) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 5;
            }
            button5.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton6") {
            if (buttonLit != 6) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 6;
            }
            button6.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton7") {
            if (buttonLit != 7) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 7;
            }
            button7.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        } else if (objName == "controllerButton8") {
            if (buttonLit != 8) {
                if (buttonLit != 0) {
                    TurnOffButton(buttonLit);
                }
                buttonLit = 8;
            }
            button8.renderer.material.SetColor("_Color", new Vector4(1,1,1,1));
            
        }
    }
    
    /// <summary>
    /// Clears the direction flags that match the button (one for a straight arrow, two for a
    /// diagonal) and dims it to alpha 0.4. Numbers outside 1 to 8, including 0, do nothing.
    /// </summary>
    public virtual void TurnOffButton( int theButton )
    {
        if (theButton == 1) {
            playerController.upPressed = false;
            button1.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 2) {
            playerController.upPressed = false;
            playerController.rightPressed = false;
            button2.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 3) {
            playerController.rightPressed = false;
            button3.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 4) {
            playerController.rightPressed = false;
            playerController.downPressed = false;
            button4.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 5) {
            playerController.downPressed = false;
            button5.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 6) {
            playerController.downPressed = false;
            playerController.leftPressed = false;
            button6.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 7) {
            playerController.leftPressed = false;
            button7.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        } else if (theButton == 8) {
            playerController.upPressed = false;
            playerController.leftPressed = false;
            button8.renderer.material.SetColor("_Color", new Vector4(1, 1, 1, 0.4f));
        }
    }
    
    public virtual GameObject PickObject( Vector2 screenPos )
    {
        // Casts a ray from the HUD camera through the screen point. It returns the object of the
        // nearest collider hit, or null if nothing is hit.
        Ray ray = HUDcamera.ScreenPointToRay( screenPos );
		RaycastHit hit = new RaycastHit();
		if( !Physics.Raycast( ray, out hit ) ) {
			return null; // no object was hit
		}

		// use hit.collider.gameObject to retrieve the game object instance that was the closest collider along the ray
		return hit.collider.gameObject;
    }
    
    public virtual Vector3 GetWorldPos( Vector2 screenPos )
    {
		// The depth is the negated camera z. For a camera facing along +z this lands the point on
		// the z = 0 plane: a camera at z = -10 projects at depth 10.
		Camera currentCamera = Camera.main;        
		return currentCamera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, -currentCamera.transform.position.z ) );
    }
    
    /// <summary>
    /// Uses the same height-to-zoom mapping as the finger handlers, but only moves the knob; it
    /// does not call cameraScript.UpdateZoom.
    /// </summary>
    public virtual void UpdateZoom( Vector2 fingerPos )
    {
    	Vector2 worldPos = new Vector2();
        worldPos = (Vector2)GetWorldPos(fingerPos);
        print ("Y:"+worldPos.y);
        zoomTap = fingerPos.y/Screen.height;
        zoomTap = (Mathf.Clamp(zoomTap,0.08f,0.48f)-0.08f)*2.5f;
        zoomButton.transform.localPosition = new Vector3(zoomButton.transform.localPosition.x, -0.023f+0.111f*zoomTap, zoomButton.transform.localPosition.z);
    }
    
    public virtual void PinchUpdate( float pinch )
    {
		// Each pinch unit adds 0.004: with zoom at 0.1, a pinch of 50 gives 0.3. The result stays
		// within 0 to 1.
		zoom = Mathf.Clamp(zoom+(pinch*0.004f),0,1);
		cameraScript.UpdateZoom(zoom);
    }
    
    public virtual void ShowOnScreenControls()
    {
        
    }
    
    public virtual void HideOnScreenControls()
    {
        
    }
	
	/// <summary>
	/// Looks up "player" once per frame until it exists, then fetches its playerController
	/// component.
	/// </summary>
	public virtual IEnumerator FindPlayer()
	{
		while (playerObject == null) {
			playerObject = GameObject.Find("player");
			yield return null;
		}
		playerController = (playerController)playerObject.GetComponent("playerController");
	}
	
	public virtual void UpdateItween()
	{
		
	}
	
	/// <summary>
	/// iTween calls this when the one-second opening tween from Start finishes, allowing retries.
	/// </summary>
	public virtual void EndRestarting()
	{
		restarting = false;
	}
	
	/// <summary>
	/// Called when the menu's closing slide ends, so the buttons stay visible while they move.
	/// </summary>
	public virtual void HideMenuButtons()
	{
		menuButtons.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Loads the scene asynchronously and shows the loading text. Each frame the percent label
	/// shows the progress rounded to a whole number, so a progress of 0.456 shows "46%". A
	/// "testLevel" load first logs the current level name as an event.
	/// </summary>
	public virtual IEnumerator LoadLevel( string scene )
	{
		if (scene == "testLevel") {
			FlurryAndroid.logEvent(PlayerPrefs.GetString("currentLevel"));
		}
		AsyncOperation async = Application.LoadLevelAsync (scene);
		//Wait while the scene loads
		loadingText.SetActiveRecursively(true);
		while (!async.isDone)
		{
			loadingPercentText.Text = "" + Mathf.RoundToInt(async.progress*100) + "%";
			yield return null;
		}
	}
    
    /// <summary>
    /// Sets the eight-way direction for a controller button; controllerButton0 leaves everything
    /// unchanged. lastUpDownPressed becomes 1 for any direction with up and 2 for any with down,
    /// and is left alone for pure left or right. The stick moves 0.03 for straight directions and
    /// 0.02 on each axis for diagonals.
    /// </summary>
    public virtual void ControllerUpdate( string objName )
    {
        if (objName != "controllerButton0") {
            playerController.upPressed = false;
            playerController.downPressed = false;
            playerController.leftPressed = false;
            playerController.rightPressed = false;
            ProcessFingerInput(objName);
            if (objName == "controllerButton1") {
				playerController.lastUpDownPressed = 1;
                playerController.upPressed = true;
				controllerStick.transform.localPosition = new Vector3(0,0.03f,0); 
            } else if (objName == "controllerButton2") {
				playerController.lastUpDownPressed = 1;
                playerController.upPressed = true;
                playerController.rightPressed = true;
				controllerStick.transform.localPosition = new Vector3(0.02f,0.02f,0);
            } else if (objName == "controllerButton3") {
                playerController.rightPressed = true;
				controllerStick.transform.localPosition = new Vector3(0.03f,0,0);
            } else if (objName == "controllerButton4") {
				playerController.lastUpDownPressed = 2;
                playerController.downPressed = true;
                playerController.rightPressed = true;
				controllerStick.transform.localPosition = new Vector3(0.02f,-0.02f,0);
            } else if (objName == "controllerButton5") {
				playerController.lastUpDownPressed = 2;
                playerController.downPressed = true;
				controllerStick.transform.localPosition = new Vector3(0,-0.03f,0);
            } else if (objName == "controllerButton6") {
				playerController.lastUpDownPressed = 2;
                playerController.downPressed = true;
                playerController.leftPressed = true;
				controllerStick.transform.localPosition = new Vector3(-0.02f,-0.02f,0);
            } else if (objName == "controllerButton7") {
                playerController.leftPressed = true;
				controllerStick.transform.localPosition = new Vector3(-0.03f,0,0);
            } else if (objName == "controllerButton8") {
				playerController.lastUpDownPressed = 1;
                playerController.upPressed = true;
                playerController.leftPressed = true;
				controllerStick.transform.localPosition = new Vector3(-0.02f,0.02f,0);
            }
            playerController.UpdateDirectionArrow();
        }
    }
    
    public virtual void DragControllerOn()
    {
		// Activates the drag handle and moves it to the controller's world x and then y. Each
		// assignment replaces one axis and keeps the handle's own z.
		dragController.active = true;
		dragController.transform.position = (directionController.transform.position.x*Vector3.right)+(dragController.transform.position.y*Vector3.up)+(dragController.transform.position.z*Vector3.forward);
		dragController.transform.position = (dragController.transform.position.x*Vector3.right)+(directionController.transform.position.y*Vector3.up)+(dragController.transform.position.z*Vector3.forward);
    }
    
    public virtual void DragControllerOff()
    {
		dragController.active = false;
    }
    
    public virtual void RetryLevel()
    {
        // Reloads "testLevel" unless a reload is already running or the opening tween has not
        // finished.
        if (!restarting) {
			restarting = true;
			
			PlayerPrefs.SetFloat("currentZoom", cameraScript.zoomScale);
			gc.loadingMessage.active = true;
			iTween.Destructor();
			StartCoroutine(LoadLevel("testLevel"));
		}
    }
	
    public virtual void LocalRetryLevel()
    {
        // Same reload as RetryLevel, but without the restarting check, so it runs even while
        // another reload is in progress.
        restarting = true;
        
        PlayerPrefs.SetFloat("currentZoom", cameraScript.zoomScale);
        gc.loadingMessage.active = true;
        iTween.Destructor();
        StartCoroutine(LoadLevel("testLevel"));
    }
    
    public virtual void ReturningNow()
    {
        // Closes the quit-menu state and restores input and gameplay.
        quitMenuActive = false;
		gc.inputActive = true;
        gc.UnpauseGameplay();
    }
	
    public virtual void Main()
    {
        
    }
    
    //Touch User Interface scripts
    public virtual void UpdateButton4()
    {
		// Raises button4Down; within this class only Start sets it back to false.
		button4Down = true;
    }
    
    public virtual IEnumerator DelayMenuNow()
    {
        delayMenu = true;
        // The window ends one second after the call by Time.time, checked once per frame.
        // Time.time follows the time scale, so the window lasts longer while time is slowed or
        // stopped.
        float delayMenuTime = Time.time+1;
        while (delayMenuTime > Time.time) {
            yield return null;
        }
        delayMenu = false;
    }
}
