/*
 * Sets up the player on each level load and turns joystick input into per-frame direction flags.
 * Awake resets the shared static state, finds the gc, joystick and touchInput objects by name, and
 * may load a stored solution for playback. Start sets up animation blending, spawns the beam-in
 * effect and works out the starting grid cell. It also starts a one-second tween whose completion
 * callback turns the player active. Update then polls the joystick into boolean flags only while
 * gameplay is not paused and the player is active.
 */
using UnityEngine;

[System.Serializable]
public partial class playerController : MonoBehaviour {
	 public gc gc;
	 private gapBeam gapBeamScript;
	 private poleController climbingPoleScript;
     private cameraTarget cameraTargetScript;

	 public GameObject keyboardSmoke;
	 public GameObject playerBeamsIn;
	 public GameObject shadow;
	 public GameObject computerContact1;
	 public GameObject computerContact2;
	 public GameObject microphone;
	 public GameObject colorIndicatorGroup;
     public GameObject cursor;
     static public GameObject crateCageObject;
	 public touchInput   touchInputScript;
	 public GameObject playerArrow;
     public GameObject playerGeo;

	 /// <summary>
	 /// These are static, so other scripts can read them without a reference. Awake sets
	 /// playerIsActive false and playerIsStarting true, and DelayInputComplete reverses both.
	 /// </summary>
	 static public bool playerIsActive;
	 static public bool playerIsStarting;
    private float startDelay;

	 public Transform spineBone;

	 /// <summary>
	 /// Integer codes for playerStatus. Start sets playerStatus to 0, which equals idle, and
	 /// DelayInputComplete compares it against failed.
	 /// </summary>
	 private int idleSliding    = -3;
	 private int idleClimbing   = -2;
	 private int idleRunning    = -1;
	 private int idle           = 0;
	 private int running        = 1;
	 private int climbing       = 2;
	 private int sliding        = 3;
	 private int dragging	   = 4;
	 private int enterLevel     = 5;
	 private int hiding	       = 6;
	 private int transporting   = 7;
	 private bool  playerPaused    = false;
	 private int failed         = 10;
	 /// <summary>
	 /// Several of these codes share values, such as 0 for unused and climbingPole, so a code only
	 /// has meaning next to the field it is compared with.
	 /// </summary>
	 private int climbingPole   = 0;
	 private int slidingDirection = 1;
	 private int unused         = 0;
	 private int floor          = 1;
	 private int ladder         = 2;
	 private int pole           = 3;
	 private int tube           = 4;
	 private int player         = 5;
	 private int robot          = 6;
	 private int computer       = 7;
	 private int crate		   = 8;
	 private int atTop          = 1;
	 private int atBottom       = -1;
	 private int goingUp        = 1;
	 private int goingDown      = -1;
	 public float playerMoveDistance;
	 private int touchingLadderTop = 0;
	 private int touchingLadderMiddle = 0;
	 private int touchingLadderBottom = 0;
	 private int touchingPoleTop       = 0;
	 private int touchingPoleBottom    = 0;
	 private bool touchingRightEdge     = false;
	 private bool touchingLeftEdge      = false;
	 private int touchingLockedCrate   = 0;
	 private int touchingComputer      = 0;
	 private int touchingComputerX     = 0;
	 private int touchingComputerY     = 0;
	static public GameObject ownedCrate;
	 private float climbingLocationX;
	 private float climbingLocationY;
	 private float slidingLocationX;
	 private float slidingLocationY;

	 public GameObject crateAvailable;
	 public GameObject crateOwned;
	 public bool pickingUpCrate  = false;

	 public int  touchingCrates  = 0;

	 public GameObject draggableCrate1;
	 public GameObject draggableCrate2;
	 public GameObject draggableCrate3;
	 public int draggableCrates  = 0;
	 public bool draggingCrate   = false;

	 private int crateLocationY;

	static public int playerStatus;
	 private string  playerAnim   = "enterLevel";

	 private int previousDirection;
	 private bool previousUp   = false;
	 private bool previousDown = false;
	 private bool previousLeft = false;
	 private bool previousRight = false;
	 private float closestVertical;

	 static public string currentAnim   = "idle";
	 static public string newAnim   = "idle";

	 private int lastHorizontal  = 0;
	 private int lastVertical    = 0;

	 private bool transporterUp  = false;
	 private bool transporterDown  = false;
	 private bool transporterLeft  = false;
	 private bool transporterRight = false;

	/// <summary>
	/// Static input flags, reachable from any script through the class name.
	/// </summary>
	static public bool upPressed      = false;
	static public bool downPressed    = false;
	static public bool leftPressed    = false;
	static public bool rightPressed   = false;
	static public int lastUpDownPressed    = 0;
	static public bool buttonDown     = false;
	static public bool actionButtonPressed = false;
	static public bool crateButtonPressed  = false;
	static public bool buttonPressed  = false;
	static public bool selectingTransporter = false;
	static public bool upPB  = false;
	static public bool downPB = false;
	static public bool leftPB  = false;
	static public bool rightPB = false;
	static public bool buttonPB  = false;

	/// <summary>
	/// Grid cell of the player, set in Start from the world position divided by 4 horizontally and
	/// 7 vertically.
	/// </summary>
	static public int playerX;
	static public int playerY;

	public float cameraZ;

	public Material playerMaterial1;
	public Material playerMaterial2;

	private int requestedDirection = 0;
	private int requestedHoriz     = 0;
	private int requestedVert      = 0;
	static public bool fadingAnim  = false;
	private bool actionButtonDown  = false;
	private bool crateButtonDown   = false;
	private GameObject currentGap;
	private int commandMove = 0;
	private int commandMoveCompleted = 0;
	static public bool autoPilotActive = false;
	public  int autoPilotHoriz = 0;
	private int autoPilotVert  = 0;
	private int autoPilotVertPrevious = 0;
	private int onTreadmill = 0;
	private Vector3[] treadmillLocation;
	static public int targetX;
	static public int targetY;
	static public float exactX;
	static public float exactY;
	private bool enteringHiding = false;
	private bool leavingHiding = false;
	private bool enteringTransporter = false;
	private bool leavingTransporter = false;
	private bool crated = false;
	private bool zapped = false;
	private bool crushed = false;
	private bool meteored = false;
	private bool bombed = false;
	private float[] animSpeed;
	static public int autoCrate  = 0;
	public bool robotTouchingOwnedCrate = false;
	public bool stuckCrateTouchingOwnedCrate = false;
	private bool inFreeFall = false;

	public AudioClip footstepSound;
	public AudioClip ladderSound;
	public AudioClip explosionSound;
	public AudioClip zappedSound;
	public AudioClip transporterSound;
	public AudioClip sidewalkSound;
	public AudioClip tubeSound;
	public AudioClip coinSound;
	public AudioClip scurrySound;
	public AudioClip playerCaughtSound;
	public AudioClip playerCaughtFromAboveSound;
	public AudioClip playerCaughtFromBelowSound;

	public int crateX;
	public int crateY;

	public GameObject directionControllerGroup;
	public GameObject zoomGroup;
	/// <summary>
	/// With a solution playing, gameplaySolution holds the stored text read in Awake, and
	/// gameplaySolutionCursor starts at 0.
	/// </summary>
	public string playbackRecording;
	public string gameplaySolution;
	public string compressedGameplaySolution;
	public int repeatPlayback = 0;
	public int repeatValue = 0;
	public int currentRepeat = 0;
	public int gameplaySolutionCursor = 0;
	public bool playingSolution  = false;
	
	/// <summary>
	/// Rewritten every unpaused frame by Update, so each flag reflects only the current frame's
	/// stick or d-pad.
	/// </summary>
	public bool joystickUp    = false;
	public bool joystickDown  = false;
    public bool joystickLeft  = false;
    public bool joystickRight = false;
    public bool joystickButton = false;
    public joystick joystick;


	/// <summary>
	/// Static fields keep their values between scene loads, so they are cleared here before any
	/// other setup.
	/// </summary>
	public void Awake(){
		playerIsActive  = false;
		playerIsStarting = true;
		playingSolution = false;
		gc.solutionUsed = false;
		upPB     = false;
		downPB   = false;
		leftPB   = false;
		rightPB  = false;
		buttonPB = false;

		// GameObject.Find returns null when no object has that name, and the GetComponent call on
		// it would then throw.
		GameObject tempGameObject = GameObject.Find("gameController");
		gc              = (gc)tempGameObject.GetComponent("gc");
        tempGameObject  = GameObject.Find("joystick");
        joystick        = (joystick)tempGameObject.GetComponent("joystick");

		// One-shot request: it is cleared below, so the stored solution plays only on the next
		// level load.
		if(PlayerPrefs.GetInt("playSolution", 0) == 1){
			gc.playbackMessage.active = true;
			gc.solutionUsed = true;
			playingSolution = true;
			gameplaySolution = PlayerPrefs.GetString("solution", "");
			// An empty stored solution becomes "0,0,0," so playback still has one comma-separated
			// record.
			if(gameplaySolution == ""){
				gameplaySolution = "0,0,0,";
			}
			PlayerPrefs.SetInt("playSolution", 0);
		}
		gameplaySolutionCursor = 0;
		
		colorIndicatorGroup = GameObject.Find("colorIndicatorGroup");
		tempGameObject = GameObject.Find("touchInput");
		touchInputScript = (touchInput)tempGameObject.GetComponent("touchInput");
		commandMove  = 0;
		commandMoveCompleted = 0;
		autoPilotActive = false;
		autoPilotHoriz  = 0;
		autoPilotVert   = 0;
		autoCrate       = 0;
		robotTouchingOwnedCrate = false;
		stuckCrateTouchingOwnedCrate = false;
		onTreadmill               = 0;
		crateAvailable            = null;
		crateOwned                = null;
		pickingUpCrate            = false;
		playbackRecording         = "";
		compressedGameplaySolution = "";
		actionButtonPressed       = false;
	}

	/// <summary>
	/// Tweens 0 to 1 over one second. Only the oncomplete callback matters, because it ends the
	/// input delay.
	/// </summary>
	public void Start() {
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 1,
										  "onupdate",  "DelayUpdate",
										  "oncomplete", "DelayInputComplete"));

		audio.loop = true;
		// The mixing transform limits this clip to the spine bone and its children. Being on layer
		// 1 with Blend mode, it plays over the base-layer legs animation rather than replacing it.
		animation["runningButtonPress"].AddMixingTransform(spineBone);
		animation["runningButtonPress"].blendMode = AnimationBlendMode.Blend;
		animation["runningButtonPress"].layer     = 1;
		animation["runningButtonPress"].weight    = 1;
		animation["runningButtonPress"].time      = 0;
		animation["runningButtonPress"].speed     = 2;

		animation["idleButtonPress"].speed = 1.33f;
		animation["enterLevel"].speed      = 1.5f;

		// The level opens on enterLevel, and idle is queued as the next animation.
		currentAnim = "enterLevel";
		newAnim     = "idle";
		fadingAnim  = false;
		enteringHiding = false;
		leavingHiding  = false;
		crated      = false;
		zapped      = false;
		crushed     = false;
		meteored    = false;
		bombed      = false;
		touchingLockedCrate = 0;

		// The beam-in effect appears at the player's position, then is tipped 90 degrees on X
		// while its Y and Z angles are kept.
		GameObject tempObject = (GameObject)Instantiate(playerBeamsIn, transform.position, Quaternion.identity);

		tempObject.transform.eulerAngles  = new Vector3(90, tempObject.transform.eulerAngles.y,
														    tempObject.transform.eulerAngles.z);

		ownedCrate = null;
		computerContact1  = null;
		computerContact2  = null;
		playerStatus = 0;
		draggableCrates = 0;
		draggingCrate = false;

		microphone = GameObject.Find("microphone");
		// Parenting the arrow to the microphone makes it follow that object instead of the player.
		// It starts hidden.
		playerArrow.transform.parent = microphone.transform;
		playerArrow.active = false;

		actionButtonDown   = false;
		crateButtonDown    = false;
		requestedDirection = 0;
		requestedHoriz     = 0;
		requestedVert      = 0;
		cursor = GameObject.Find("cursorGroup");
		inFreeFall = false;
		// Mathf.Round rounds halves to even. For example, x = 10 gives 2.5, which rounds to cell
		// 2, and y = 15 gives about 2.14, which rounds to cell 2.
		playerX = (int)Mathf.Round(transform.position.x/4);
		playerY = (int)Mathf.Round(transform.position.y/7);
		treadmillLocation = new Vector3[2];
		// One speed slot for each of 28 entries. They are all 0 until something writes them.
		animSpeed = new float[28];
		joystickUp    = false;
		joystickDown  = false;
		joystickLeft  = false;
		joystickRight = false;
		joystickButton = false;
	}

	/// <summary>
	/// Left empty, but it must exist because the tween in Start names it as its onupdate target.
	/// </summary>
	public void DelayUpdate(float theValue){
	}

	/// <summary>
	/// If the player failed during the one-second delay, it stays inactive and still counts as
	/// starting.
	/// </summary>
	public void DelayInputComplete(){
		if (playerStatus != failed) {
			playerIsActive = true;
			playerIsStarting = false;
		}
	}

	/// <summary>
	/// ScalePlayerX and ScalePlayerY each replace one axis of the local scale and keep the other
	/// two unchanged.
	/// </summary>
	public void ScalePlayerX(float scaleValue){
		transform.localScale = new Vector3(scaleValue,
													  transform.localScale.y,
													  transform.localScale.z);
	}
	public void ScalePlayerY(float scaleValue){
		transform.localScale = new Vector3(transform.localScale.x,
													  scaleValue,
													  transform.localScale.z);
	}

	/// <summary>
	/// During a pause, PausePlayer runs only while playerPaused is false. The joystick flags are
	/// then left as they were in the last unpaused frame.
	/// </summary>
	public void Update () {
		if(gc.gameplayPaused){
			if(playerPaused == false){
				PausePlayer();
			}
		} else{
            // The flags are cleared first so that they stay false while the player is inactive. A
            // stick that has been let go then reads false on the next frame.
            joystickUp    = false;
            joystickDown  = false;
            joystickLeft  = false;
            joystickRight = false;
            joystickButton = false;

            if (playerIsActive)
            {
                // The stick must pass the deadzone in either direction. With a deadzone of 0.2, y
                // = 0.5 sets up, while y = 0.1 sets nothing unless the d-pad is pressed. The d-pad
                // and the stick are checked separately, so up and down can both be true at once.
                if (joystick.joystick1.y > joystick.deadzone || joystick.dPad.y == 1)
                    joystickUp = true;
                if (joystick.joystick1.y < -joystick.deadzone || joystick.dPad.y == -1)
                    joystickDown = true;
                if (joystick.joystick1.x > joystick.deadzone || joystick.dPad.x == 1)
                    joystickRight = true;
                if (joystick.joystick1.x < -joystick.deadzone || joystick.dPad.x == -1)
                    joystickLeft = true;
                if (joystick.button1)
                    joystickButton = true;
            }
		}
	}
}
