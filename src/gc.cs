/*
 * Runs the in-level game state. It keeps the tile grid and object groups in static arrays that
 * other scripts read, starts the level build and the player lookup, and handles messages for
 * computer presses, crate locking, failure, robot moods, pausing and ads. Awake sizes the shared
 * arrays before Start asks the level manager to build the level, and later methods expect tileData
 * and tileObject to be filled by then. Winning sets gameStatus to 1 and failing sets it to -1,
 * which blocks the other outcome; both paths show the win/lose menu from the completion callback
 * of an iTween value tween. Level progress, unlock thresholds and stored layouts live in
 * PlayerPrefs, and PlayNewLevel parses a comma-separated layout into levelData.tileData before
 * loading the play scene.
 */
using System;
using System.Collections;

using UnityEngine;

[Serializable]
public class gc : MonoBehaviour {
    public GameObject ads;

    public ads adsScript;

    //store layout information for levels as tiles and groups
    [NonSerialized]
    public static int[,,] tileData; //stores type, group, and direction of object
    [NonSerialized]
    public static GameObject[,] tileObject; //stores direct reference to object position
    [NonSerialized]
    public static int[] groupTotal; //how many objects are in each group
    [NonSerialized]
    public static GameObject[,] groupObjects; //directly refers to object in a group

    /// <summary>
    /// Type codes compared against tileData[x, y, 0]. ProcessComputerPress writes 0 and floor back
    /// into that field to retire meteors and cradles.
    /// </summary>
    int unused = 0; //no object
    int floor = 1;
    int ladder = 2;
    int pole = 3;
    int tube = 4;
    int player = 5;
    int robot = 6;
    int computer = 7;
    int crate = 8;
    int crateCage = 9;
    int wall = 10;
    int coin = 11;
    int hiding = 12;
    int trigger = 13;
    int zapper = 14;
    int door = 15;
    int crusher = 16;
    int meteor = 17;
    int treadmill = 18;
    int cradle = 19;
    int transporter = 20;

    /// <summary>
    /// robotsScared, robotsSleeping and decoyActive hold the object whose effect is in force.
    /// ScareRobots, EnterSleep and ShowDecoy each clear the other two, so after any of them only
    /// one is set.
    /// </summary>
    [NonSerialized]
    public static GameObject robotsScared;
    [NonSerialized]
    public static GameObject robotsSleeping;

    [NonSerialized]
    public static GameObject destinationTransporter;
    [NonSerialized]
    public static GameObject[] transporterList;
    [NonSerialized]
    public static int[,] transporterArrowCache;
    [NonSerialized]
    public static int totalTransporters;

    /// <summary>
    /// totalX and totalY size the grids in Awake. maxX and maxY bound the layout parse in
    /// PlayNewLevel, so a stored layout needs 23 * 9 * 5 = 1035 comma-separated values.
    /// </summary>
    [NonSerialized]
    public static int totalX = 23;
    [NonSerialized]
    public static int totalY = 9;
    [NonSerialized]
    public static int maxX = 23;
    [NonSerialized]
    public static int maxY = 9;
    [NonSerialized]
    public static int coins;
    [NonSerialized]
    public static int coinsCollected;
    /// <summary>
    /// Set from Time.time in Awake and pushed forward by each pause length in UnpauseGameplay, so
    /// Time.time minus levelTime leaves out paused time.
    /// </summary>
    [NonSerialized]
    public static int levelTime;
    [NonSerialized]
    public static int levelTimePause;
    public GameObject loadingText;
    public SpriteText loadingPercentText;
    public GameObject touchInput;
    [NonSerialized]
    public static bool gameplayPaused;

    [NonSerialized]
    public static GameObject playerObject;
    public GameObject robotGroup;
    [NonSerialized]
    public static int totalRobots;

    [NonSerialized]
    public static GameObject hudCamera;
    [NonSerialized]
    public static bool controllerVisible = true;

    public int playerID;
    public GameObject musicObject;
    public SpriteText lockedText;
    public GameObject lockedTextGroup;
    public GameObject loadingMessage;
    public GameObject nextLevelButton;
    public GameObject tutorialMenu;
    public SpriteText tutorialText;
    public GameObject tutorialTextObject;
    public GameObject inGameTutorialMenu;
    public SpriteText inGameTutorialText;
    public GameObject uploadButton;
    public GameObject parseDatabase;
    public GameObject colorIndicatorGroup;
    public GameObject background;
    public GameObject directionController;
    /// <summary>
    /// LockCrate counts cratesLocked up toward cratesToLock, and the level is won once the count
    /// reaches the target.
    /// </summary>
    [NonSerialized]
    public static int cratesToLock;
    [NonSerialized]
    public static int cratesLocked;
    public levelData levelDataScript;
    public levelManager levelManagerScript;

    public int failOnLadder;
    public int robotOnLadder;
    [NonSerialized]
    public static bool joystickActive;
    /// <summary>
    /// 0 while playing, 1 after LockCrate declares a win, -1 after PlayerFailed. PlayerFailed does
    /// nothing unless this is 0.
    /// </summary>
    public int gameStatus;
    public GameObject updateDatabase;

    [NonSerialized]
    public static GameObject decoyActive;
    [NonSerialized]
    public static int decoyX;
    [NonSerialized]
    public static int decoyY;
    public GameObject winLoseMenu;
    public GameObject fingerPressSquare;

    [NonSerialized]
    public static string currentLevel;

    [NonSerialized]
    public static bool kamcordOkay;
    public GameObject playbackMessage;

    /// <summary>
    /// Up to 12 timer icons. UpdateTimerSlots keeps the occupied entries packed toward index 0.
    /// </summary>
    [NonSerialized]
    public static float[,] timers;
    [NonSerialized]
    public static GameObject[] timerSlots;
    [NonSerialized]
    public static bool solutionUsed;

    /// <summary>
    /// Both flags turn true about one second after the win or lose menu is shown.
    /// </summary>
    [NonSerialized]
    public static bool canAdvance;
    [NonSerialized]
    public static bool inputActive;
    [NonSerialized]
    public static bool gameConnected;

    public bool gameUnlocked = false;

    /// <summary>
    /// Static fields outlive a scene load, so each new scene reallocates the grids and resets the
    /// flags here. Unity runs this before any Start, so it happens before the level manager fills
    /// tileData.
    /// </summary>
    public void Awake()
    {
        levelTime = (int) Time.time;
        gameConnected = true;
        gameStatus = 0;
		gameplayPaused = false;
		tileData = new int[totalX,totalY,5];
        tileObject = new GameObject[totalX,totalY];
        groupTotal = new int[9];
		groupObjects = new GameObject[9,500];
        transporterList = new GameObject[9];
        transporterArrowCache = new int[9,9];
        totalTransporters = 0;
        joystickActive = false;
        kamcordOkay = false;
		canAdvance = false;
		inputActive = false;
    }

    // Use this for initialization
    public void Start ()
    {
		bool loadClear = false;
		int i = 0;
		int j = 0;
		int k = 0;
		AudioListener.volume = 1;

        FlurryAndroid.onStartSession ("YOUR_FLURRY_API_KEY", true, false);

        uploadButton.SetActiveRecursively (false);
        hudCamera = GameObject.Find ("HUD_camera");

        // When loadClear is false, the level manager builds the level. The else branch writes a
        // fixed set of ladder, tube, pole and computer tiles straight into tileData.
        if (!loadClear)
        {
            // Both objects are found by name, so the scene must contain objects called "levelData"
            // and "levelManager" with those components.
            GameObject levelDataObject = GameObject.Find("levelData");
            levelDataScript = (levelData) levelDataObject.GetComponent("levelData");
            GameObject levelManagerObject = GameObject.Find("levelManager");
            levelManagerScript = (levelManager) levelManagerObject.GetComponent("levelManager");
            // StartCoroutine runs BuildLevel only up to its first yield. ActivatePlayer is called
            // in the same frame, before the rest of the build.
            StartCoroutine(levelManagerScript.BuildLevel());
            levelManagerScript.ActivatePlayer();
        }
            else
            {
                GameObject newTile = null;
                tubeBeam beamScript = null;
                poleController poleScript = null;
                int level;
                level = 0;

                // Ladders are written as vertical runs with field 2 set to 1 on the top cell, 0 in
                // the middle and -1 at the bottom. For example, column 6 holds 1, 0, -1 at y = 2,
                // 1, 0.
                tileData[0, 2, 0] = ladder;
                tileData[0, 2, 1] = 0;
                tileData[0, 2, 2] = 1;
                tileData[0, 1, 3] = 0;

                tileData[0, 1, 0] = ladder;
                tileData[0, 1, 2] = -1;

                // The computer at (2,1) and both tubes at x = 4 share group 1, so pressing that
                // computer reaches the tubes through ProcessComputerPress.
                tileData[2, 1, 0] = computer;
                tileData[2, 1, 1] = 1;


                tileData[4, 1, 0] = tube;
                tileData[4, 1, 1] = 1;
                tileData[4, 1, 2] = 1;
                tileData[4, 1, 3] = -1;
                level = tileData[4, 1, 1];

                tileData[4, 0, 0] = tube;
                tileData[4, 0, 1] = 1;
                tileData[4, 0, 2] = -1;
                tileData[4, 0, 3] = -1;

                tileData[2, 3, 0] = ladder;
                tileData[2, 3, 1] = 0;
                tileData[2, 3, 2] = 1;
                tileData[2, 3, 3] = 0;

                tileData[2, 2, 0] = ladder;
                tileData[2, 2, 1] = 0;
                tileData[2, 2, 2] = -1;

                tileData[2, 1, 3] = 0;

                // The three pole cells share field 3 = 1 and step field 2 from 1 to -1 downward,
                // like the ladders.
                tileData[5, 3, 0] = pole;
                tileData[5, 3, 1] = 0;
                tileData[5, 3, 2] = 1;
                tileData[5, 3, 3] = 1;

                tileData[5, 2, 0] = pole;
                tileData[5, 2, 1] = 0;
                tileData[5, 2, 2] = 0;
                tileData[5, 2, 3] = 1;

                tileData[5, 1, 0] = pole;
                tileData[5, 1, 1] = 0;
                tileData[5, 1, 2] = -1;
                tileData[5, 1, 3] = 1;

                tileData[6, 2, 0] = ladder;
                tileData[6, 2, 2] = 1;

                tileData[6, 1, 0] = ladder;
                tileData[6, 1, 2] = 0;

                tileData[6, 0, 0] = ladder;
                tileData[6, 0, 2] = -1;

                tileData[8, 1, 0] = ladder;
                tileData[8, 1, 2] = 1;

                tileData[8, 0, 0] = ladder;
                tileData[8, 0, 2] = -1;

                tileData[9, 1, 0] = ladder;
                tileData[9, 1, 2] = 1;

                tileData[9, 0, 0] = ladder;
                tileData[9, 0, 2] = -1;
            }

        // The player may not exist yet, so it is looked up every frame until found.
        StartCoroutine(FindPlayer());

        AudioListener.volume = 0.5f;

        failOnLadder = 0;
        robotOnLadder = 0;

        robotsScared = null;
        robotsSleeping = null;

        decoyActive = null;
        decoyX = 0;
        decoyY = 0;

        // Rows 0 to 11 of timers pair with the 12 entries of timerSlots.
        timers = new float[12,2];
        timerSlots = new GameObject[12];

        for (int l = 0; l < 11; l++)
            timerSlots[l] = null;
    }

	// Update is called once per frame
	public void Update ()
    {

    }

    /// <summary>
    /// Polls once per frame until an object named "player" exists. Methods that read playerObject,
    /// such as CheckForCollision and LockCrate, rely on it having been found.
    /// </summary>
    public IEnumerator FindPlayer()
    {
        while (playerObject == null)
        {
            playerObject = GameObject.Find ("player");
            yield return null;
        }
    }

    /// <summary>
    /// Scans every cell of the 23 x 9 grid (x outer, y inner) on each press. Every tile in
    /// localGroup except computers and triggers has its state flipped, and then gets the message
    /// that matches its type and new state.
    /// </summary>
    public void ProcessComputerPress(int localGroup)
    {
        for (int j = 0; j < totalX; j++)
        {
            for (int i = 0; i < totalY; i++)
            {
                if (tileData[j, i, 1] == localGroup && tileData[j, i, 0] != computer && tileData[j, i, 0] != trigger)
                {
                    // Negation swaps 1 and -1 but leaves 0 as 0. A door whose state is 0 stays 0
                    // and gets "OpenDoor" on every press.
                    tileData[j, i, 3] *= -1;
                    int type = tileData[j, i, 0];

                    if (type == zapper)
                    {
                        if (tileData[j, i, 3] == 1)
                            tileObject[j, i].SendMessage("TurnOn");
                        else
                            tileObject[j, i].SendMessage("TurnOff");
                    }
                    else
                        if (type == door)
                        {
                            if (tileData[j, i, 3] == 1)
                                tileObject[j, i].SendMessage("CloseDoor");
                            else
                                tileObject[j, i].SendMessage("OpenDoor");
                        }
                        else
                            if (type == crusher)
                            {
                                if (tileData[j, i, 3] == 1)
                                    tileObject[j, i].SendMessage("CrushNow");
                                else
                                    tileObject[j, i].SendMessage("StopCrusher");
                            }
                            else
                                if (type == meteor)
                                {
                                    // Setting the type to 0 stops later presses from sending
                                    // "GoNow" again, though field 3 still flips.
                                    tileObject[j, i].SendMessage("GoNow");

                                    tileData[j, i, 0] = 0;
                                }
                                else
                                    if (type == treadmill)
                                        tileObject[j, i].SendMessage("ReverseDirection", tileData[j, i, 3]);
                                    else
                                        if (type == cradle)
                                        {
                                            // Turning the cell into floor means later presses no
                                            // longer match it as a cradle.
                                            tileObject[j, i].SendMessage("LaunchRobot");

                                            tileData[j, i, 0] = floor;
                                        }
                                        else
                                        {
                                            if (type == tube || type == pole)
                                            {
                                                // Only the tube or pole cell marked -1 in field 2 is
                                                // sent "ReverseDirection", so a multi-cell piece
                                                // reverses once rather than once per cell.
                                                if (tileData[j, i, 2] == -1)
                                                    tileObject[j, i].SendMessage("ReverseDirection");
                                            }
                                        }

                }
            }
        }
    }

    /// <summary>
    /// Called once for each crate that locks. With cratesToLock = 3, the first call shows "2 TO
    /// GO". The third call finishes the level unless the player has already failed.
    /// </summary>
    public void LockCrate()
    {
        cratesLocked = cratesLocked + 1;
        int locksLeft = cratesToLock - cratesLocked;

        if (locksLeft != 0)
            lockedText.Text = string.Empty + locksLeft + " TO GO";

        if (cratesLocked >= cratesToLock && gameStatus != -1)
        {
            if (PlayerPrefs.GetString("editorInUse", "false") == "false")
            {
                // The stars stored earlier for this level are passed in, so the unlock check
                // counts only the gain.
                UnlockLevelCheck(PlayerPrefs.GetInt(PlayerPrefs.GetString("currentLevel") + "stars", 0));
            }

            // The 0-to-1 value tween only provides a 0.25 s delay before ShowSuccessMessage, since
            // ITweenUpdate is empty.
            iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.25f, "onupdate", "ITweenUpdate", "onComplete", "ShowSuccessMessage"));
            playbackMessage.active = false;
            iTween.ScaleTo (lockedTextGroup, iTween.Hash("scale", new Vector3 (0, 0, 0), "time", 0.25f, "easetype", "easeinback"));
            fingerPressSquare.active = false;
            // The player and camera stop before the result is recorded and the win music starts.
            playerObject.BroadcastMessage ("DisablePlayer");
            gameStatus = 1;
            updateDatabase.SendMessage ("UpdateDatabase2");
            musicObject.SendMessage ("PlayWinMusic");
            Camera.main.BroadcastMessage ("StopTrackingPlayer");

            // In the editor, a level counts as tested only when every coin was collected.
            if (PlayerPrefs.GetString("editorInUse", "false") == "true")
            {
                if (coinsCollected == coins)
                    PlayerPrefs.SetInt("levelTested", 1);
            }

            // A custom level's completion is stored under its lid plus "_completed".
            if (levelData.playingCustomLevel)
                PlayerPrefs.SetInt(levelData.userLevels[levelData.customLevelNumber].lid + "_completed", 1);

            // This 2.5 s tween exists only to call StopRecording when it ends.
            iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 2.5f, "onupdate", "ITweenUpdate", "onComplete", "StopRecording"));
        }
    }

    public void UnlockLevelCheck(int oldStars)
    {
        string levelName = PlayerPrefs.GetString ("currentLevel");
        // The level number is everything after the first four characters, so "b01l20" gives 20.
        // A custom level ("userLevel") has no number and unlocks nothing.
        int currentLevelNumber;
        if (!int.TryParse(levelName.Substring(4, levelName.Length-4), out currentLevelNumber))
            return;
        // The updated star total is only compared against the gates below; this method does not
        // write totalStars back.
        int stars = PlayerPrefs.GetInt ("totalStars", 0);
        int highestLevel = PlayerPrefs.GetInt ("highestLevel", 1);

        // The new rating is 3 stars for all coins, 2 for at least half and 1 otherwise, and only
        // the gain over oldStars is added. For example, oldStars 1 with all coins adds 2, and
        // oldStars 3 with half the coins adds 0 because of the clamp. With zero coins the equality
        // holds, so the division is never reached.
        if (coinsCollected == coins)
            stars = stars + (3 - oldStars);
        else
            if (((float)coinsCollected / coins) >= 0.5f)
                stars = stars + Mathf.Clamp(2 - oldStars, 0, 3);
            else
                stars = stars + Mathf.Clamp(1 - oldStars, 0, 3);

        // Levels 20, 40, 60 and 80 are gates that need 30, 60, 90 and 120 total stars. Clearing
        // level 20 with 29 stars leaves highestLevel at 20. Any other level at the frontier
        // unlocks the next one directly.
        if (currentLevelNumber == highestLevel)
        {
            switch (currentLevelNumber)
            {
            case 20:
                if (stars >= 30)
                    PlayerPrefs.SetInt ("highestLevel", currentLevelNumber + 1);
                break;
            case 40:
                if (stars >= 60)
                    PlayerPrefs.SetInt ("highestLevel", currentLevelNumber + 1);
                break;
            case 60:
                if (stars >= 90)
                    PlayerPrefs.SetInt ("highestLevel", currentLevelNumber + 1);
                break;
            case 80:
                if (stars >= 120)
                    PlayerPrefs.SetInt ("highestLevel", currentLevelNumber + 1);
                break;
            default:
                PlayerPrefs.SetInt ("highestLevel", currentLevelNumber + 1);
                break;
            }
        }
        else
        {
            // Replaying an earlier level can still open a gate when highestLevel is stuck at one
            // and the new total now meets its threshold.
            if (highestLevel == 20)
                if (stars >= 30)
                    PlayerPrefs.SetInt ("highestLevel", highestLevel + 1);
                
            if (highestLevel == 40)
                if (stars >= 60)
                    PlayerPrefs.SetInt ("highestLevel", highestLevel + 1);
                
            if (highestLevel == 60)
                if (stars >= 90)
                    PlayerPrefs.SetInt ("highestLevel", highestLevel + 1);
                
            if (highestLevel == 80)
                if (stars >= 120)
                    PlayerPrefs.SetInt ("highestLevel", highestLevel + 1);
        }
    }

    /// <summary>
    /// Acts only while gameStatus is 0, so repeated failure messages, or a failure after a win, do
    /// nothing.
    /// </summary>
    public void PlayerFailed()
    {
        if (gameStatus != -1 && gameStatus != 1)
        {
            // Failing on a ladder (failOnLadder 1 or -1) waits 1 s before the lose menu; any other
            // failure waits 2 s.
            if (failOnLadder == 1)
                iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "ITweenUpdate", "onComplete", "ShowFailedMessage"));
            else
                if (failOnLadder == -1)
                    iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 1, "onupdate", "ITweenUpdate", "onComplete", "ShowFailedMessage"));
                else
                    iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 2, "onupdate", "ITweenUpdate", "onComplete", "ShowFailedMessage"));

            Camera.main.BroadcastMessage ("StopTrackingPlayer");

            // Robots are messaged only when some exist.
            if (totalRobots > 0)
                robotGroup.BroadcastMessage ("Celebrate");

            gameStatus = -1;
            musicObject.SendMessage ("PlayFailMusic");

            iTween.ValueTo (gameObject, iTween.Hash("from", 0, "to", 1, "time", 2.5f, "onupdate", "ITweenUpdate", "onComplete", "StopRecording"));
        }
    }

    /// <summary>
    /// Shows the lose menu, then polls Time.time each frame for about one second before allowing
    /// advance and input and showing ads.
    /// </summary>
    public IEnumerator ShowFailedMessage()
    {
        winLoseMenu.SendMessage ("ShowLoseMenu");

        float delay = Time.time + 1;
        while (delay > Time.time)
            yield return null;

        canAdvance = true;
		inputActive = true;
        ShowAds();
    }

    /// <summary>
    /// Same as ShowFailedMessage but opens the win menu.
    /// </summary>
    public IEnumerator ShowSuccessMessage()
    {
        winLoseMenu.SendMessage ("ShowWinMenu");

        float delay = Time.time + 1;
        while (delay > Time.time)
            yield return null;

        canAdvance = true;
		inputActive = true;
        ShowAds();
    }

    /// <summary>
    /// Target of the timing tweens' onupdate. It does nothing, because those tweens are used only
    /// for their completion callbacks.
    /// </summary>
    public void ITweenUpdate(float theValue)
    {
    }

    /// <summary>
    /// Completion target of the 2.5 s tweens started on a win or a failure.
    /// </summary>
    public void StopRecording()
    {
    }

    /// <summary>
    /// Advances to the next custom level and wraps to the first. With 5 user levels, index 4
    /// becomes 5 and then 0. The layout is stored under "userLevel" and currentLevel is set to
    /// "userLevel", so PlayNewLevel skips its switch and reads that layout.
    /// </summary>
    public void PlayNextCustomLevel()
    {
        levelData.customLevelNumber = levelData.customLevelNumber + 1;

        if (levelData.customLevelNumber >= levelData.totalUserLevels)
            levelData.customLevelNumber = 0;

        PlayerPrefs.SetInt (levelData.userLevels[levelData.customLevelNumber].lid + "_played", 1);
        PlayerPrefs.SetString ("userLevel", levelData.userLevels[levelData.customLevelNumber].levelData);
        PlayerPrefs.SetString ("currentLevel", "userLevel");
        PlayNewLevel ();
    }

    /// <summary>
    /// Chooses between leaving for another scene and loading the next layout in the test scene.
    /// changeScene means a scene load has already started. nextLevel means the level name must be
    /// advanced first.
    /// </summary>
    public void PlayNewLevel()
    {
        bool changeScene = false;
        bool nextLevel = false;

        currentLevel = PlayerPrefs.GetString ("currentLevel");
        PlayerPrefs.SetFloat ("currentZoom", 0.1f);
        loadingMessage.active = true;

        switch(currentLevel)
        {
        // At each gate level, too few total stars send the player to the "loader" scene instead of
        // the next level.
        case "b01l20":
            if (PlayerPrefs.GetInt("totalStars", 0) < 30)
            {
                changeScene = true;
                StartCoroutine(LoadLevel("loader"));
            }
            else
                nextLevel = true;
                
            break;
        case "b01l40":
            if (PlayerPrefs.GetInt("totalStars", 0) < 60)
            {
                changeScene = true;
                StartCoroutine(LoadLevel("loader"));
            }
            else
                nextLevel = true;

            break;
        case "b01l60":
            if (PlayerPrefs.GetInt("totalStars", 0) < 90)
            {
                changeScene = true;
                StartCoroutine(LoadLevel("loader"));
            }
            else
                nextLevel = true;
 
            break;
        case "b01l80":
            if (PlayerPrefs.GetInt ("totalStars", 0) < 120)
            {
                changeScene = true;
                StartCoroutine(LoadLevel("loader"));
            }
            else
                nextLevel = true;

            break;
        // When outroPlayed is nonzero the loader scene loads. Otherwise an analytics event is
        // logged and the outro scene loads.
        case "b01l90":
            if (PlayerPrefs.GetInt ("outroPlayed", 0) != 0)
            {
                PlayerPrefs.SetInt ("outroPlayed", 1);
                changeScene = true;
                StartCoroutine(LoadLevel("loader"));
            }
            else
            {
                changeScene = true;
                FlurryAndroid.logEvent ("watchOutro");
                StartCoroutine(LoadLevel("outro"));
            }
                
            break;
        case "userLevel":
            break;
        default:

            nextLevel = true;


            break;
        }

        if (nextLevel)
        {
            // Parses the two digits after the first four characters and adds one. "b01l03" gives
            // 4, which keeps five characters ("b01l0") to become "b01l04". "b01l09" gives 10,
            // which keeps four characters to become "b01l10".
            int nextLevelNumber = int.Parse(currentLevel.Substring(4, 2)) + 1;

            if (nextLevelNumber < 10)
                currentLevel = currentLevel.Substring(0, 5) + nextLevelNumber;
            else
                currentLevel = currentLevel.Substring(0, 4) + nextLevelNumber;

            // The stored solution for the new level, or an empty string, is copied to "solution"
            // for the next scene.
            PlayerPrefs.SetString ("solution", PlayerPrefs.GetString ("s_" + currentLevel, string.Empty));
        }

        if (!changeScene)
        {
            // "-1" marks a level with no stored layout, in which case nothing further happens.
            string layout = PlayerPrefs.GetString(currentLevel, "-1");

            if(layout != "-1")
            {
                PlayerPrefs.SetString("currentLevel", currentLevel);
                int startString = 0;
                int endString = 0;

                // Values are read x-major, then y, then the 5 fields per cell. The first five
                // numbers fill levelData.tileData[0,0,0..4]. Each number ends at the next comma or
                // at the end of the string.
                for (int i = 0; i < maxX; i++)
                {
                    for (int j = 0; j < maxY; j++)
                    {
                        for (int k = 0; k < 5; k++)
                        {
                            for(; endString < layout.Length && layout.Substring(endString,1) != ","; endString++)
                            {
                                
                            }
                            
                            // A field with no digits, such as two commas in a row, makes int.Parse
                            // throw a FormatException.
                            levelData.tileData[i,j,k] = int.Parse(layout.Substring(startString, endString - startString));
                            // Steps past the comma so the next number starts after it.
                            endString++;
                            startString = endString;
                        }
                    }
                }
				// Running tweens are destroyed before the scene changes.
				iTween.Destructor();
                StartCoroutine(LoadLevel("testLevel"));
            }
        }
    }

    public void UpdateTutorialText(float theValue)
    {
    }

    public void HideTutorialText()
    {
        tutorialTextObject.active = false;
    }

    /// <summary>
    /// World positions map to grid cells 4 units wide and 7 tall. A player at x = 13, y = 15 rounds
    /// to cell (3, 2). A match with the hazard's cell zaps or crushes the player. Robots get the
    /// cell as a Vector3 and do their own check.
    /// </summary>
    public void CheckForCollision(int objectType, int objectX, int objectY)
    {
        if (objectType == zapper)
        {
                if (Mathf.Round(playerObject.transform.position.x / 4) == objectX)
                    if (Mathf.Round(playerObject.transform.position.y / 7) == objectY)
                        playerObject.SendMessage ("PlayerZapped");

                if (totalRobots > 0)
                {
                    robotGroup.BroadcastMessage("CheckForZapping", new Vector3(objectX, objectY, 0));
                }
        }
        else if (objectType == crusher)
        {
                if (Mathf.Round(playerObject.transform.position.x / 4) == objectX)
                    if (Mathf.Round(playerObject.transform.position.y / 7) == objectY)
                        playerObject.SendMessage ("PlayerCrushed");

                if (totalRobots > 0)
                {
                    robotGroup.BroadcastMessage("CheckForCrushing", new Vector3(objectX, objectY, 0));
                }
        }
    }

    /// <summary>
    /// Every child of the indicator group gets "KillSelf" with the position and decides for itself
    /// whether it matches.
    /// </summary>
    public void DestroyColorIndicator(Vector3 position)
    {
        colorIndicatorGroup.BroadcastMessage ("KillSelf", position);
    }

    /// <summary>
    /// Ends any sleep or decoy first, stopping their timers, and then takes over as the scare
    /// source. A previous scare source only has its timers stopped; the reference is replaced
    /// without UnscareRobots, so robots get no "UnscareRobot" in between.
    /// </summary>
    public void ScareRobots(GameObject theLocation)
    {
        if (robotsSleeping != null)
        {
            robotsSleeping.SendMessage ("KillAllTimers");
            ExitSleep (robotsSleeping);
        }

        if (decoyActive != null)
        {
            decoyActive.SendMessage ("KillAllTimers");
            HideDecoy (decoyActive);
        }

        if (robotsScared != null)
            robotsScared.SendMessage ("KillAllTimers");

        robotsScared = theLocation;

        if (totalRobots > 0)
            robotGroup.BroadcastMessage ("ScareRobot");
    }

    public void UnscareRobots(GameObject theLocation)
    {
        // Only the current scare source can end the scare, so a call from a replaced source does
        // nothing.
        if (robotsScared == theLocation)
        {
            if(totalRobots > 0)
                robotGroup.BroadcastMessage("UnscareRobot");

            robotsScared = null;
        }
    }
    
    /// <summary>
    /// Clears any decoy and scare, then becomes the sleep source. "EnterSleep" is broadcast only
    /// when nothing was sleeping, so switching sources does not put the robots to sleep twice.
    /// </summary>
    public void EnterSleep(GameObject theLocation)
    {
        if (decoyActive != null)
        {
            decoyActive.SendMessage ("KillAllTimers");
            HideDecoy (decoyActive);
        }

        if (robotsScared != null)
        {
            robotsScared.SendMessage ("KillAllTimers");
            UnscareRobots (robotsScared);
        }

        if (robotsSleeping != null)
            robotsSleeping.SendMessage ("KillAllTimers");
        else
            if(totalRobots > 0)
                robotGroup.BroadcastMessage ("EnterSleep");

        robotsSleeping = theLocation;
    }

    public void ExitSleep(GameObject theLocation)
    {
        // Only the current sleep source can wake the robots.
        if (robotsSleeping == theLocation)
        {
            if(totalRobots > 0)
                robotGroup.BroadcastMessage ("ExitSleep");

            robotsSleeping = null;
        }
    }

    /// <summary>
    /// Clears sleep and scare, stops the old decoy's timers, and records the new decoy's grid cell.
    /// </summary>
    public void ShowDecoy(GameObject theLocation)
    {
        if (robotsSleeping != null)
        {
            robotsSleeping.SendMessage ("KillAllTimers");
            ExitSleep (robotsSleeping);
        }

        if (robotsScared != null)
        {
            robotsScared.SendMessage ("KillAllTimers");
            UnscareRobots (robotsScared);
        }

        if (decoyActive != null)
            decoyActive.SendMessage ("KillAllTimers");

        decoyActive = theLocation;
        // The int cast truncates. A decoy at x = 11.9 gives 11.9 / 4 = 2.975, which becomes 2.
        decoyX = (int)(decoyActive.transform.position.x / 4);
        decoyY = (int)(decoyActive.transform.position.y / 7);
    }

    public void HideDecoy(GameObject theLocation)
    {
        // A decoy that has already been replaced cannot clear the current one.
        if (decoyActive == theLocation)
            decoyActive = null;
    }

    public void ShakeCamera(float amount, float duration)
    {
        // The background shakes three times as far as the camera, for the same duration.
        iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("amount", new Vector3 (amount, amount, 0), "time", duration, "easetype", "easeoutsine"));
        iTween.ShakePosition (background, iTween.Hash ("amount", new Vector3 (3 * amount, 3 * amount, 0), "time", duration, "easetype", "easeoutsine"));
    }

    /// <summary>
    /// Only the "testLevel" scene logs the level name as an analytics event. While the load runs,
    /// the percentage text updates each frame; progress 0.5 shows "50%".
    /// </summary>
    public IEnumerator LoadLevel(string scene)
    {
        if (scene == "testLevel")
            FlurryAndroid.logEvent (PlayerPrefs.GetString ("currentLevel"));

        AsyncOperation async = Application.LoadLevelAsync (scene);
        loadingText.SetActiveRecursively (true);

        while (!async.isDone)
        {
            loadingPercentText.Text = string.Empty + Mathf.RoundToInt (async.progress*100) + "%";
            yield return null;
        }
    }

    public void PauseGameplay()
    {
        // Stores the pause time so UnpauseGameplay can push levelTime forward, and freezes every
        // iTween.
        levelTimePause = (int) Time.time;
		iTween.Pause();
        gameplayPaused = true;
        musicObject.SendMessage ("MuteMusic");
        touchInput.SendMessage ("DragControllerOn");
    }

    public void UnpauseGameplay()
    {
        // Adds the pause length. For example, levelTime 10, paused at 30 and resumed at 45 gives
        // 25. The int casts drop fractions of a second.
        levelTime = (int) (levelTime + (Time.time - levelTimePause));
		iTween.Resume();
        gameplayPaused = false;
        musicObject.SendMessage ("UnmuteMusic");
        touchInput.SendMessage ("DragControllerOff");
    }

    /// <summary>
    /// Removes theTimer by shifting the later entries down one place and nulling the last. Each
    /// remaining icon is then told its new index. Removing A from [A, B, C] leaves [B, C, null],
    /// with B at 0 and C at 1.
    /// </summary>
    public void UpdateTimerSlots(GameObject theTimer)
    {
        int i = 0;

        for (; i < 12; i++)
        {
            if (timerSlots[i] == theTimer)
            {
                for (int j = i; j < 11 ; j++)
                {
                    timerSlots[j] = timerSlots[j+1];
                }

                timerSlots[11] = null;
            }
        }

        i = 0;

        for (; i < 12 ; i++)
        {
            if (timerSlots[i] != null)
                timerSlots[i].SendMessage("PositionIcon", i);
        }
    }

	public void ShowAds()
	{
        // With ads on, an ad is requested and the win/lose menu moves to y = 0.053. If no "ads"
        // object exists, the menu is left where it is. With ads off, the menu sits at y = 0.011.
        if (PlayerPrefs.GetString ("showAds", "true") == "true")
        {
            ads = GameObject.Find ("ads");

            if (ads != null)
            {
                // The component is cached in adsScript, which ShutOffAds and OnDestroy use.
                adsScript = (ads)ads.GetComponent ("ads");
                
            
                adsScript.RequestAd();

                float adY = 0.053f;
                Vector3 adPos = winLoseMenu.transform.localPosition;
                adPos.y = adY;
                winLoseMenu.transform.localPosition = adPos;
            }
			
        }
        else
        {
            float adY = 0.011f;
            Vector3 adPos = winLoseMenu.transform.localPosition;
            adPos.y = adY;
            winLoseMenu.transform.localPosition = adPos;
        }
	}

	public void ShutOffAds()
	{
        // Writing "false" makes later ShowAds calls take the no-ad branch. An ad already shown is
        // removed only if ShowAds found the ads object earlier.
        if (PlayerPrefs.GetString ("showAds", "true") == "true")
        {
            PlayerPrefs.SetString ("showAds", "false");

            if (ads != null)
            {
                adsScript.RemoveAd();
            }
        }
	}

	/// <summary>
	/// Removes the shown ad when this object is destroyed, for example on a scene change.
	/// </summary>
	public void OnDestroy()
	{
        if (ads != null)
        {
            adsScript.RemoveAd();
        }
	}
}
