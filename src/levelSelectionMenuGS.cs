/*
 * Runs a level-select screen. Awake reads saved progress from PlayerPrefs, finds the twenty tile
 * objects, totals the stars and highlights the saved tile. Start sets up audio, the billing object
 * and the optional ad object. Taps come in through OnFingerDown, and directional moves through
 * UpdateSelection and SelectionMade. Both paths change levelPage (0 is the cutscene page, 1 to 5
 * hold levels, page 5 only ten) and then refresh tiles, stars, pointer and lock notice. Picking an
 * unlocked level parses its saved comma-separated string into levelData.tileData and loads the
 * play scene asynchronously.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Unity adds these three components automatically when this one is attached, so the tap handling
/// below always has its detector, raycaster and recognizer on the same object.
/// </summary>
[RequireComponent (typeof (FingerDownDetector))]
[RequireComponent (typeof (ScreenRaycaster))]
[RequireComponent (typeof (TapRecognizer))]
[Serializable]
public class levelSelectionMenuGS : MonoBehaviour
{
	/// <summary>
	/// Looked up by name in Start and only instantiated when absent, so one instance can be reused
	/// across visits to this menu.
	/// </summary>
	public GameObject uniBill;
	public GameObject uniBillPrefab;
	public uniBill uniBillScript;
	public GameObject donationButton;

	public GameObject thanksButton;

	public GameObject ads;

	public GameObject adsPrefab;

	public ads adsScript;

	public Camera HUDcamera;

	public int myNumber;

	/// <summary>
	/// Sum of saved star counts for levels 1 to 90. CountAllStars adds onto it with +=, so the
	/// field must be zero when that method runs.
	/// </summary>
	public int totalStars;

	public SpriteText starsTotalCollectedText;

	public GameObject starsNeededObject;

	public SpriteText starsNeededText;

	public int section1Stars;

	public int section2Stars;

	public int section3Stars;

	public int section4Stars;

	public int section5Stars;

	public SpriteText section1StarsText;

	public SpriteText section2StarsText;

	public SpriteText section3StarsText;

	public SpriteText section4StarsText;

	public SpriteText section5StarsText;

	/// <summary>
	/// 0 is the cutscene page and 1 to 5 are level pages, where tile i shows level i + 20 *
	/// (levelPage - 1). Paging wraps 6 to 0 and -1 to 5.
	/// </summary>
	public int levelPage;

	/// <summary>
	/// 1 to 20 is a tile on the page, 0 stands for the previous-group button and 21 for the
	/// next-group button.
	/// </summary>
	public int currentActiveTile;

	/// <summary>
	/// The tile to stop flashing on the next UpdateActiveTile, and the tile to return to when the
	/// cursor leaves a group button.
	/// </summary>
	public int previousActiveTile;

	/// <summary>
	/// At most one of this flag and nextGroupTileActive is set by the navigation code;
	/// UpdateActiveTile checks this one first.
	/// </summary>
	public bool previousGroupTileActive;

	public bool nextGroupTileActive;

	public GameObject previousGroupTile;

	public GameObject nextGroupTile;

	/// <summary>
	/// Sized 21 so a tile number indexes it directly; slot 0 stays empty.
	/// </summary>
	public GameObject[] selectionTiles;

	public bool upPressed;

	public bool downPressed;

	public bool leftPressed;

	public bool rightPressed;

	private float delay;

	public int highestLevel;

	public levelData levelDataScript;

	public GameObject loadingText;

	public SpriteText loadingPercentText;

	public GameObject levelGroup;

	public GameObject cutscenesGroup;

	public GameObject startingCutsceneTile;

	public bool startingCutsceneTileActive;

	public GameObject winningCutsceneTile;

	public bool winningCutsceneTileActive;

	public GameObject section1Pointer;

	public GameObject section2Pointer;

	public GameObject section3Pointer;

	public GameObject section4Pointer;

	public GameObject section5Pointer;

	public SpriteText playerRankText;

	public bool inputActive;

	public GameObject quitMenu;

	public GameObject musicObject;

	public GameObject winningVidLock;

	public bool delayInput;

	public AudioClip menuMove;

	public AudioClip menuSelect;

	public GameObject levels1To10;

	public GameObject levels11To20;

	public GameObject levelsBG;

	[NonSerialized]
	public static int maxX = 23;

	[NonSerialized]
	public static int maxY = 9;

	public joystick joystick;

	public bool button1Down;

	public bool button3Down;

	public bool button4Down;

	public fullGameStatus fullGameStatus;

	public GameObject unlockGameButton;

	public GameObject unlockMenu;

	public bool unlockMenuActive;

	public GameObject purchaseFailedMenu;

	public bool purchaseFailedMenuActive;

	public SpriteText purchaseFailedErrorText;

	public SpriteText deletemeText;

	public virtual void OnEnable()
	{
	}

	public virtual void OnDisable()
	{
	}

	public virtual void Awake()
	{
		// The defaults make a first run start at level 1, page 1, tile 1.
		highestLevel = PlayerPrefs.GetInt("highestLevel", 1);
		levelPage = PlayerPrefs.GetInt("currentLevelPage", 1);
		currentActiveTile = PlayerPrefs.GetInt("currentActiveTile", 1);
		// Matching values let the first UpdateActiveTile stop and start flashing on the same tile.
		previousActiveTile = currentActiveTile;
		DelayTheInput();
		// Tile names are zero-padded to two digits: i = 7 finds "level07", i = 12 finds "level12".
		selectionTiles = new GameObject[21];
		for (int i = 1; i < 21; i++)
		{
			if (i <= 9)
			{
				selectionTiles[i] = GameObject.Find("level0" + i);
			}
			else
			{
				selectionTiles[i] = GameObject.Find("level" + i);
			}
		}
		// CountAllStars must run first, because PerformStarsCheck reads the totalStars it fills
		// in.
		CountAllStars();
		UpdateActiveTile();
		UpdateStars();
		UpdatePointer();
		PerformStarsCheck();
	}

	public virtual void Start()
	{
		AudioListener.volume = 1f;
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, false);
		// The saved volume is divided by 6, so the default 0.5 plays at about 0.083.
		musicObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVolume", 0.5f) / 6f;
		button1Down = false;
		button3Down = false;
		button4Down = false;
		upPressed = false;
		downPressed = false;
		leftPressed = false;
		rightPressed = false;
		previousGroupTileActive = false;
		nextGroupTileActive = false;
		startingCutsceneTileActive = false;
		winningCutsceneTileActive = false;
		unlockMenuActive = false;
		delay = Time.time + 0.1f;
		inputActive = true;
		// Page 5 holds only ten levels. The second block of tiles is hidden, the first block is
		// lowered and the background is shortened.
		if (levelPage == 5)
		{
			Vector3 localPosition = levels1To10.transform.localPosition;
			localPosition.y = -0.9f;
			levels1To10.transform.localPosition = localPosition;
			Vector3 localScale = levelsBG.transform.localScale;
			localScale.y = 0.7f;
			levelsBG.transform.localScale = localScale;
			levels11To20.SetActiveRecursively(false);
		}
		// Instantiate names the copy with a "(Clone)" suffix. Renaming it lets this Find match it
		// on later visits.
		uniBill = GameObject.Find("uniBill");
		if (uniBill == null)
		{
			uniBill = (GameObject)UnityEngine.Object.Instantiate(uniBillPrefab, transform.position, transform.rotation);
			uniBill.name = "uniBill";
		}
		uniBillScript = (uniBill)uniBill.GetComponent("uniBill");
		uniBillScript.dormant = false;
		uniBillScript.FindParentObject();
		// Once donations are full, the donation button is replaced by the thanks button.
		if (uniBillScript.donationsFull)
		{
			RepositionButtons();
		}
		uniBillScript.UpdateCamera(HUDcamera);
		// Ads are on unless ShutOffAds has stored "false". While they are on, the HUD camera is
		// zoomed to 4.85 and raised to y 0.78.
		if (PlayerPrefs.GetString("showAds", "true") == "true")
		{
			ads = GameObject.Find("ads");
			if (ads == null)
			{
				ads = (GameObject)UnityEngine.Object.Instantiate(adsPrefab, transform.position, transform.rotation);
				ads.name = "ads";
			}
			adsScript = (ads)ads.GetComponent("ads");
			adsScript.RequestAd();
			HUDcamera.orthographicSize = 4.85f;
			Vector3 localPosition2 = HUDcamera.transform.localPosition;
			localPosition2.y = 0.78f;
			HUDcamera.transform.localPosition = localPosition2;
		}
	}

	/// <summary>
	/// Levels 1 to 9 use keys like "b01l05stars" and later levels "b01l45stars". Section totals
	/// come from subtracting earlier sections from the running sum. If the sum is 25 at level 20
	/// and 41 at level 40, section two gets 16.
	/// </summary>
	public virtual void CountAllStars()
	{
		for (int i = 1; i <= 90; i++)
		{
			if (i <= 9)
			{
				totalStars += PlayerPrefs.GetInt("b01l0" + i + "stars", 0);
			}
			else
			{
				totalStars += PlayerPrefs.GetInt("b01l" + i + "stars", 0);
			}
			if (i == 20)
			{
				section1Stars = totalStars;
			}
			if (i == 40)
			{
				section2Stars = totalStars - section1Stars;
			}
			if (i == 60)
			{
				section3Stars = totalStars - section1Stars - section2Stars;
			}
			if (i == 80)
			{
				section4Stars = totalStars - section1Stars - section2Stars - section3Stars;
			}
			if (i == 90)
			{
				section5Stars = totalStars - section1Stars - section2Stars - section3Stars - section4Stars;
			}
		}
		PlayerPrefs.SetInt("totalStars", totalStars);
		starsTotalCollectedText.Text = string.Empty + totalStars;
		// Each milestone raises only the stored highestLevel, by one. With highestLevel 20 and 30
		// or more stars, level 21 becomes playable. The highestLevel field itself stays unchanged.
		if (highestLevel == 20 && totalStars >= 30)
		{
			PlayerPrefs.SetInt("highestLevel", highestLevel + 1);
		}
		if (highestLevel == 40 && totalStars >= 60)
		{
			PlayerPrefs.SetInt("highestLevel", highestLevel + 1);
		}
		if (highestLevel == 60 && totalStars >= 90)
		{
			PlayerPrefs.SetInt("highestLevel", highestLevel + 1);
		}
		if (highestLevel == 80 && totalStars >= 120)
		{
			PlayerPrefs.SetInt("highestLevel", highestLevel + 1);
		}
		// Twenty-level sections show out of 60 and the ten-level fifth out of 30.
		section1StarsText.Text = "SECTION\nONE\n" + section1Stars + "/60";
		section2StarsText.Text = "SECTION\nTWO\n" + section2Stars + "/60";
		section3StarsText.Text = "SECTION\nTHREE\n" + section3Stars + "/60";
		section4StarsText.Text = "SECTION\nFOUR\n" + section4Stars + "/60";
		section5StarsText.Text = "SECTION\nFIVE\n" + section5Stars + "/30";
		// The first bound the total falls under picks the rank. For example, 95 stars passes the
		// 31, 61 and 91 checks and stops at "DIAMOND IN THE ROUGH".
		if (totalStars < 31)
		{
			playerRankText.Text = "RED SHIRT";
		}
		else if (totalStars < 61)
		{
			playerRankText.Text = "ROBOT\nFODDER";
		}
		else if (totalStars < 91)
		{
			playerRankText.Text = "LASER BAIT";
		}
		else if (totalStars < 121)
		{
			playerRankText.Text = "DIAMOND IN\nTHE ROUGH";
		}
		else if (totalStars < 151)
		{
			playerRankText.Text = "HERO IN\nTRAINING";
		}
		else if (totalStars < 181)
		{
			playerRankText.Text = "UP & COMING\nHERO";
		}
		else if (totalStars < 211)
		{
			playerRankText.Text = "THE HUMBLE\nHERO";
		}
		else if (totalStars < 241)
		{
			playerRankText.Text = "ONE EXTREME\nHERO";
		}
		else if (totalStars < 256)
		{
			playerRankText.Text = "UNSTOPPABLE\nHERO!";
		}
		else if (totalStars < 270)
		{
			playerRankText.Text = "ROBOTS FEAR\nTHIS HERO!!";
		}
		else
		{
			playerRankText.Text = "GREATEST\nHERO EVER!!!";
		}
	}

	/// <summary>
	/// Sends each tile its level key prefix and absolute level number. On page 3, tile 4 gets
	/// "b01l44" and 44. Only levels 1 to 9 need the zero pad, which is why the padded form is
	/// limited to page 1. Page 5 stops after ten tiles.
	/// </summary>
	public virtual void UpdateStars()
	{
		int endTile = 21;
		if (levelPage == 5)
		{
			endTile = 11;
		}
		for (int i = 1; i < endTile; i++)
		{
			if (i <= 9 && levelPage == 1)
			{
				selectionTiles[i].SendMessage("UpdateStars", "b01l0" + (i + 20 * (levelPage - 1)));
			}
			else
			{
				selectionTiles[i].SendMessage("UpdateStars", "b01l" + (i + 20 * (levelPage - 1)));
			}
			selectionTiles[i].SendMessage("UpdateNumber", i + 20 * (levelPage - 1));
		}
	}

	/// <summary>
	/// Tweens a dummy value from 0 to 1 over 0.1 seconds. iTween sends ContinueDelay to this object
	/// on each update and EndDelay when the tween finishes.
	/// </summary>
	public virtual void DelayTheInput()
	{
		delayInput = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.1f, "onupdate", "ContinueDelay", "oncomplete", "EndDelay"));
	}

	public virtual void OnFingerDown(FingerDownEvent e)
	{
		// Taps that hit no object are ignored.
		if (!e.Selection)
		{
			return;
		}
		string name = e.Selection.name;
		if (name == "playStartingVideo")
		{
			GetComponent<AudioSource>().PlayOneShot(menuSelect);
			FlurryAndroid.logEvent("watchIntro");
			StartCoroutine(LoadLevel("intro"));
		}
		else if (name == "playWinningVideo")
		{
			// The ending video plays only once highestLevel is above 90.
			if (highestLevel > 90)
			{
				GetComponent<AudioSource>().PlayOneShot(menuSelect);
				FlurryAndroid.logEvent("watchOutroAgain");
				StartCoroutine(LoadLevel("outro"));
			}
		}
		else if (name == "mainMenuButton")
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			inputActive = false;
			StartCoroutine(LoadLevel("mainMenu"));
		}
		else if (name == "previousGroup")
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			// Going back from page 1 reaches the cutscene page (0). Going back from there gives
			// -1, which wraps to 5 below.
			levelPage--;
			if (levelPage == 0)
			{
				Vector3 localPosition = levelsBG.transform.localPosition;
				localPosition.y = -0.88f;
				levelsBG.transform.localPosition = localPosition;
				Vector3 localScale = levelsBG.transform.localScale;
				localScale.y = 0.44f;
				levelsBG.transform.localScale = localScale;
				levelGroup.SetActiveRecursively(false);
				cutscenesGroup.SetActiveRecursively(true);
				startingCutsceneTileActive = false;
				winningCutsceneTileActive = false;
				startingCutsceneTile.SendMessage("StopFlashing");
				winningCutsceneTile.SendMessage("StopFlashing");
				if (highestLevel > 90)
				{
					// The lock over the ending video is hidden exactly when it can be played.
					winningVidLock.active = false;
				}
				else
				{
					winningVidLock.active = true;
				}
			}
			else
			{
				if (levelPage == -1)
				{
					levelGroup.SetActiveRecursively(true);
					cutscenesGroup.SetActiveRecursively(false);
					levelPage = 5;
				}
				// The second block of ten tiles shows on every level page except 5.
				levels11To20.SetActiveRecursively(levelPage != 5);
				Vector3 localPosition2 = levelsBG.transform.localPosition;
				localPosition2.y = -1.01f;
				levelsBG.transform.localPosition = localPosition2;
				Vector3 localScale2 = levelsBG.transform.localScale;
				localScale2.y = 1.06f;
				levelsBG.transform.localScale = localScale2;
			}
			// Same refresh order on both group buttons. Tile stars are skipped on page 0, which
			// has no level tiles.
			UpdateActiveTile();
			if (levelPage != 0)
			{
				UpdateStars();
			}
			UpdatePointer();
			PerformStarsCheck();
		}
		else if (name == "nextGroup")
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			levelPage++;
			// Going forward past page 5 wraps to the cutscene page. Going forward from page 0
			// gives 1, which turns the level tiles back on.
			if (levelPage == 6)
			{
				Vector3 localPosition3 = levelsBG.transform.localPosition;
				localPosition3.y = -0.88f;
				levelsBG.transform.localPosition = localPosition3;
				Vector3 localScale3 = levelsBG.transform.localScale;
				localScale3.y = 0.44f;
				levelsBG.transform.localScale = localScale3;
				levelGroup.SetActiveRecursively(false);
				cutscenesGroup.SetActiveRecursively(true);
				levelPage = 0;
				startingCutsceneTileActive = false;
				winningCutsceneTileActive = false;
				startingCutsceneTile.SendMessage("StopFlashing");
				winningCutsceneTile.SendMessage("StopFlashing");
			}
			else
			{
				if (levelPage == 1)
				{
					levelGroup.SetActiveRecursively(true);
					cutscenesGroup.SetActiveRecursively(false);
				}
				levels11To20.SetActiveRecursively(levelPage != 5);
				Vector3 localPosition4 = levelsBG.transform.localPosition;
				localPosition4.y = -1.01f;
				levelsBG.transform.localPosition = localPosition4;
				Vector3 localScale4 = levelsBG.transform.localScale;
				localScale4.y = 1.06f;
				levelsBG.transform.localScale = localScale4;
			}
			UpdateActiveTile();
			if (levelPage != 0)
			{
				UpdateStars();
			}
			UpdatePointer();
			PerformStarsCheck();
		}
		else if (e.Selection.name.Substring(0, 3) == "lev")
		{
			currentActiveTile = UnityBuiltins.parseInt(e.Selection.name.Substring(e.Selection.name.Length - 2, 2));
			GetComponent<AudioSource>().PlayOneShot(menuSelect);
			// The position is saved before the unlock check, so the menu reopens on this tile even
			// when it is locked.
			PlayerPrefs.SetInt("currentActiveTile", currentActiveTile);
			PlayerPrefs.SetInt("currentLevelPage", levelPage);
			// The absolute level is tile + 20 * (page - 1). Page 2, tile 7 is level 27, playable
			// only if the stored highestLevel is at least 27.
			if (currentActiveTile + (levelPage - 1) * 20 <= PlayerPrefs.GetInt("highestLevel", 1))
			{
				inputActive = false;
				if (currentActiveTile <= 9 && levelPage == 1)
				{
					PlayNewLevel("b01l0" + (currentActiveTile + 20 * (levelPage - 1)));
				}
				else
				{
					PlayNewLevel("b01l" + (currentActiveTile + 20 * (levelPage - 1)));
				}
			}
		}
	}

	/// <summary>
	/// Casts a ray from the HUD camera through the screen point. Returns the first collider's
	/// object, or null when nothing is hit.
	/// </summary>
	public virtual GameObject PickObject(Vector2 screenPos)
	{
		Ray ray = HUDcamera.ScreenPointToRay(screenPos);
		RaycastHit hitInfo = default(RaycastHit);
		if (Physics.Raycast(ray, out hitInfo))
		{
			return hitInfo.collider.gameObject;
		}
		return null;
	}

	public virtual void Update()
	{
		// On Android, Unity reports the back button as Escape, so both return to the main menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			inputActive = false;
			StartCoroutine(LoadLevel("mainMenu"));
		}
	}

	public virtual void UpdateSelection(int direction)
	{
		// The move sound plays even when a group button blocks the move below.
		GetComponent<AudioSource>().PlayOneShot(menuMove);
		switch (direction)
		{
		case 1:
			if (previousGroupTileActive || nextGroupTileActive)
			{
				return;
			}
			previousActiveTile = currentActiveTile;
			// Up moves one row in a five-wide grid and wraps to the bottom. Tile 3 becomes -2,
			// then 18. On the ten-tile page 5 it becomes 8.
			currentActiveTile -= 5;
			if (currentActiveTile < 1)
			{
				currentActiveTile += 20;
				if (levelPage == 5)
				{
					currentActiveTile -= 10;
				}
			}
			UpdateActiveTile();
			break;
		case 2:
			if (previousGroupTileActive || nextGroupTileActive)
			{
				return;
			}
			previousActiveTile = currentActiveTile;
			// Down wraps to the top row. Tile 18 becomes 23, then 3. On page 5, tile 8 becomes 13,
			// then 3.
			currentActiveTile += 5;
			if (levelPage == 5)
			{
				if (currentActiveTile > 10)
				{
					currentActiveTile -= 10;
				}
			}
			else if (currentActiveTile > 20)
			{
				currentActiveTile -= 20;
			}
			UpdateActiveTile();
			break;
		case 3:
			// On the cutscene page, left cycles winning video, starting video, previous-group,
			// next-group, back to winning video. With none of them flagged, nothing changes.
			if (levelPage == 0)
			{
				if (winningCutsceneTileActive)
				{
					startingCutsceneTileActive = true;
					winningCutsceneTileActive = false;
					startingCutsceneTile.SendMessage("StartFlashing");
					winningCutsceneTile.SendMessage("StopFlashing");
				}
				else if (startingCutsceneTileActive)
				{
					startingCutsceneTileActive = false;
					startingCutsceneTile.SendMessage("StopFlashing");
					previousGroupTileActive = true;
					previousGroupTile.SendMessage("StartFlashing");
				}
				else if (nextGroupTileActive)
				{
					winningCutsceneTileActive = true;
					winningCutsceneTile.SendMessage("StartFlashing");
					nextGroupTileActive = false;
					nextGroupTile.SendMessage("StopFlashing");
				}
				else if (previousGroupTileActive)
				{
					previousGroupTileActive = false;
					nextGroupTileActive = true;
					previousGroupTile.SendMessage("StopFlashing");
					nextGroupTile.SendMessage("StartFlashing");
				}
				break;
			}
			// From a tile in the first column, left goes to the previous-group button (0). Left
			// again goes to the next-group button (21), with previousActiveTile moved four tiles
			// right. A third left lands there. Tile 6 leads to 0, then 21, then 10, the right end
			// of the same row.
			switch (currentActiveTile)
			{
			case 1:
			case 6:
			case 11:
			case 16:
				previousActiveTile = currentActiveTile;
				currentActiveTile = 0;
				previousGroupTileActive = true;
				UpdateActiveTile();
				break;
			case 0:
				previousActiveTile += 4;
				currentActiveTile = 21;
				previousGroupTileActive = false;
				nextGroupTileActive = true;
				UpdateActiveTile();
				break;
			case 21:
				currentActiveTile = previousActiveTile;
				nextGroupTileActive = false;
				UpdateActiveTile();
				break;
			default:
				previousActiveTile = currentActiveTile;
				currentActiveTile--;
				UpdateActiveTile();
				break;
			}
			break;
		case 4:
			// Right on the cutscene page steps through the same cycle as left in reverse.
			if (levelPage == 0)
			{
				if (startingCutsceneTileActive)
				{
					startingCutsceneTileActive = false;
					winningCutsceneTileActive = true;
					startingCutsceneTile.SendMessage("StopFlashing");
					winningCutsceneTile.SendMessage("StartFlashing");
				}
				else if (winningCutsceneTileActive)
				{
					winningCutsceneTileActive = false;
					winningCutsceneTile.SendMessage("StopFlashing");
					nextGroupTileActive = true;
					nextGroupTile.SendMessage("StartFlashing");
				}
				else if (previousGroupTileActive)
				{
					startingCutsceneTileActive = true;
					startingCutsceneTile.SendMessage("StartFlashing");
					previousGroupTileActive = false;
					previousGroupTile.SendMessage("StopFlashing");
				}
				else if (nextGroupTileActive)
				{
					previousGroupTileActive = true;
					nextGroupTileActive = false;
					previousGroupTile.SendMessage("StartFlashing");
					nextGroupTile.SendMessage("StopFlashing");
				}
				break;
			}
			// Mirror of the left case. Tile 10 leads to 21, then 0 (previousActiveTile becomes 6),
			// then back to 6.
			switch (currentActiveTile)
			{
			case 5:
			case 10:
			case 15:
			case 20:
				previousActiveTile = currentActiveTile;
				currentActiveTile = 21;
				nextGroupTileActive = true;
				UpdateActiveTile();
				break;
			case 0:
				currentActiveTile = previousActiveTile;
				previousGroupTileActive = false;
				UpdateActiveTile();
				break;
			case 21:
				previousActiveTile -= 4;
				currentActiveTile = 0;
				nextGroupTileActive = false;
				previousGroupTileActive = true;
				UpdateActiveTile();
				break;
			default:
				previousActiveTile = currentActiveTile;
				currentActiveTile++;
				UpdateActiveTile();
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Pages 2 to 5 show a notice while the star total is below 30, 60, 90 or 120, the same
	/// thresholds CountAllStars uses to unlock the next section. The notice only informs; play is
	/// gated by the stored highestLevel.
	/// </summary>
	public virtual void PerformStarsCheck()
	{
		switch (levelPage)
		{
		case 0:
		case 1:
			starsNeededObject.active = false;
			break;
		case 2:
			if (totalStars < 30)
			{
				starsNeededObject.active = true;
				starsNeededText.Text = "NEED 30\nSTARS TO\nUNLOCK!";
			}
			else
			{
				starsNeededObject.active = false;
			}
			break;
		case 3:
			if (totalStars < 60)
			{
				starsNeededObject.active = true;
				starsNeededText.Text = "NEED 60\nSTARS TO\nUNLOCK!";
			}
			else
			{
				starsNeededObject.active = false;
			}
			break;
		case 4:
			if (totalStars < 90)
			{
				starsNeededObject.active = true;
				starsNeededText.Text = "NEED 90\nSTARS TO\nUNLOCK!";
			}
			else
			{
				starsNeededObject.active = false;
			}
			break;
		case 5:
			if (totalStars < 120)
			{
				starsNeededObject.active = true;
				starsNeededText.Text = "NEED 120\nSTARS TO\nUNLOCK!";
			}
			else
			{
				starsNeededObject.active = false;
			}
			break;
		}
	}

	/// <summary>
	/// While a group button is active, the tile left behind stops flashing and the button flashes.
	/// Otherwise the old tile stops and the current tile starts. Tiles are not touched on page 0.
	/// </summary>
	public virtual void UpdateActiveTile()
	{
		if (previousGroupTileActive)
		{
			if (levelPage != 0)
			{
				selectionTiles[previousActiveTile].SendMessage("StopFlashing");
			}
			nextGroupTile.SendMessage("StopFlashing");
			previousGroupTile.SendMessage("StartFlashing");
		}
		else if (nextGroupTileActive)
		{
			if (levelPage != 0)
			{
				selectionTiles[previousActiveTile].SendMessage("StopFlashing");
			}
			previousGroupTile.SendMessage("StopFlashing");
			nextGroupTile.SendMessage("StartFlashing");
		}
		else
		{
			previousGroupTile.SendMessage("StopFlashing");
			nextGroupTile.SendMessage("StopFlashing");
			if (levelPage != 0)
			{
				selectionTiles[previousActiveTile].SendMessage("StopFlashing");
				selectionTiles[currentActiveTile].SendMessage("StartFlashing");
			}
		}
	}

	/// <summary>
	/// Confirms whatever is highlighted. Group buttons page the same way as taps, but with their
	/// own background and layout values.
	/// </summary>
	public virtual void SelectionMade()
	{
		if (previousGroupTileActive)
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			levelPage--;
			if (levelPage == 0)
			{
				levelGroup.SetActiveRecursively(false);
				cutscenesGroup.SetActiveRecursively(true);
				startingCutsceneTileActive = false;
				winningCutsceneTileActive = false;
				startingCutsceneTile.SendMessage("StopFlashing");
				winningCutsceneTile.SendMessage("StopFlashing");
				if (highestLevel > 90)
				{
					winningVidLock.active = false;
				}
				else
				{
					winningVidLock.active = true;
				}
			}
			else if (levelPage == -1)
			{
				levelGroup.SetActiveRecursively(true);
				cutscenesGroup.SetActiveRecursively(false);
				levelPage = 5;
			}
			switch (levelPage)
			{
			case 0:
			{
				MonoBehaviour.print("HERE");
				Vector3 localScale2 = levelsBG.transform.localScale;
				localScale2.y = 0.7f;
				levelsBG.transform.localScale = localScale2;
				break;
			}
			case 5:
			{
				Vector3 localPosition2 = levels1To10.transform.localPosition;
				localPosition2.y = -0.9f;
				levels1To10.transform.localPosition = localPosition2;
				Vector3 localScale4 = levelsBG.transform.localScale;
				localScale4.y = 0.7f;
				levelsBG.transform.localScale = localScale4;
				levels11To20.SetActiveRecursively(false);
				// The ten-tile page has no rows 3 and 4, so the remembered tile keeps its column
				// and moves to row 2. 18 becomes 8, and 11 and 16 become 6. The cursor then
				// returns to a real tile when it leaves the group button.
				if (previousActiveTile > 15)
				{
					previousActiveTile -= 10;
				}
				if (previousActiveTile > 10)
				{
					previousActiveTile -= 5;
				}
				break;
			}
			default:
			{
				Vector3 localPosition = levels1To10.transform.localPosition;
				localPosition.y = 0f;
				levels1To10.transform.localPosition = localPosition;
				Vector3 localScale6 = levelsBG.transform.localScale;
				localScale6.y = 0.885f;
				levelsBG.transform.localScale = localScale6;
				levels11To20.SetActiveRecursively(true);
				break;
			}
			}
			UpdateActiveTile();
			if (levelPage != 0)
			{
				UpdateStars();
			}
			UpdatePointer();
			PerformStarsCheck();
		}
		else if (nextGroupTileActive)
		{
			GetComponent<AudioSource>().PlayOneShot(menuMove);
			levelPage++;
			// Pages wrap the same way as on the tap path: 6 becomes 0, and 1 re-enables the level
			// tiles.
			MonoBehaviour.print("levelPage:" + levelPage);
			if (levelPage == 6)
			{
				levelGroup.SetActiveRecursively(false);
				cutscenesGroup.SetActiveRecursively(true);
				levelPage = 0;
				startingCutsceneTileActive = false;
				winningCutsceneTileActive = false;
				startingCutsceneTile.SendMessage("StopFlashing");
				winningCutsceneTile.SendMessage("StopFlashing");
			}
			else if (levelPage == 1)
			{
				levelGroup.SetActiveRecursively(true);
				cutscenesGroup.SetActiveRecursively(false);
			}
			switch (levelPage)
			{
			case 0:
			{
				Vector3 localScale = levelsBG.transform.localScale;
				localScale.y = 0.7f;
				levelsBG.transform.localScale = localScale;
				break;
			}
			case 5:
			{
				Vector3 localPosition2 = levels1To10.transform.localPosition;
				localPosition2.y = -0.9f;
				levels1To10.transform.localPosition = localPosition2;
				Vector3 localScale4 = levelsBG.transform.localScale;
				localScale4.y = 0.7f;
				levelsBG.transform.localScale = localScale4;
				levels11To20.SetActiveRecursively(false);
				if (previousActiveTile > 15)
				{
					previousActiveTile -= 10;
				}
				if (previousActiveTile > 10)
				{
					previousActiveTile -= 5;
				}
				break;
			}
			default:
			{
				Vector3 localPosition = levels1To10.transform.localPosition;
				localPosition.y = 0f;
				levels1To10.transform.localPosition = localPosition;
				Vector3 localScale2 = levelsBG.transform.localScale;
				localScale2.y = 0.885f;
				levelsBG.transform.localScale = localScale2;
				levels11To20.SetActiveRecursively(true);
				break;
			}
			}
			UpdateActiveTile();
			if (levelPage != 0)
			{
				UpdateStars();
			}
			UpdatePointer();
			PerformStarsCheck();
		}
		else if (startingCutsceneTileActive)
		{
			GetComponent<AudioSource>().PlayOneShot(menuSelect);
			inputActive = false;
			FlurryAndroid.logEvent("watchIntro");
			StartCoroutine(LoadLevel("intro"));
		}
		else if (winningCutsceneTileActive)
		{
			if (highestLevel > 90)
			{
				FlurryAndroid.logEvent("watchOutroAgain");
				StartCoroutine(LoadLevel("outro"));
			}
		}
		else if (levelPage != 0 && currentActiveTile + (levelPage - 1) * 20 <= PlayerPrefs.GetInt("highestLevel", 1) && inputActive)
		{
			inputActive = false;
			GetComponent<AudioSource>().PlayOneShot(menuSelect);
			PlayerPrefs.SetInt("currentActiveTile", currentActiveTile);
			PlayerPrefs.SetInt("currentLevelPage", levelPage);
			if (currentActiveTile <= 9 && levelPage == 1)
			{
				PlayNewLevel("b01l0" + (currentActiveTile + 20 * (levelPage - 1)));
			}
			else
			{
				PlayNewLevel("b01l" + (currentActiveTile + 20 * (levelPage - 1)));
			}
		}
	}

	/// <summary>
	/// Level strings are stored under the level name itself, with "-1" returned when the key is
	/// absent. The matching solution is stored under "s_" plus the name.
	/// </summary>
	public virtual void PlayNewLevel(string currentLevel)
	{
		FlurryAndroid.logEvent(currentLevel);
		PlayerPrefs.SetFloat("currentZoom", 0.1f);
		PlayerPrefs.SetString("editorInUse", "false");
		iTween.Destructor();
		string text = PlayerPrefs.GetString(currentLevel, "-1");
		if (!text.Equals("-1"))
		{
			PlayerPrefs.SetString("currentLevel", currentLevel);
			PlayerPrefs.SetString("solution", PlayerPrefs.GetString("s_" + currentLevel, string.Empty));
			levelData.currentLevel = currentLevel;
			int start = 0;
			int end = 0;
			// Fills tileData with the last index changing fastest. "3,0,1,…" gives [0,0,0] = 3,
			// [0,0,1] = 0 and [0,0,2] = 1.
			for (int i = 0; i < maxX; i++)
			{
				for (int j = 0; j < maxY; j++)
				{
					for (int k = 0; k < 5; k++)
					{
						// Advances end to the next comma, or to the end of the string for the
						// final value.
						while (end < text.Length && !text.Substring(end, 1).Equals(","))
						{
							end++;
						}
						// start is where the current value begins and end stops on the comma
						// after it. Skipping past the comma then makes both point at the next
						// value.
						levelData.tileData[i, j, k] = UnityBuiltins.parseInt(text.Substring(start, end - start));
						end++;
						start = end;
					}
				}
			}
			StartCoroutine(LoadLevel("testLevel"));
		}
		else
		{
			MonoBehaviour.print("LOAD FAILED!");
		}
	}

	public virtual System.Collections.IEnumerator LoadLevel(string scene)
	{
		// The loading text appears once the load has started. The percent label then updates once
		// per frame, so a progress of 0.45 shows "45%".
		AsyncOperation async = Application.LoadLevelAsync(scene);
		loadingText.SetActiveRecursively(true);
		while (!async.isDone)
		{
			loadingPercentText.Text = string.Empty + Mathf.RoundToInt(async.progress * 100f) + "%";
			yield return null;
		}
	}

	/// <summary>
	/// Hides every section pointer, then shows the one for the current page. Page 0 leaves all of
	/// them hidden.
	/// </summary>
	public virtual void UpdatePointer()
	{
		section1Pointer.SetActiveRecursively(false);
		section2Pointer.SetActiveRecursively(false);
		section3Pointer.SetActiveRecursively(false);
		section4Pointer.SetActiveRecursively(false);
		section5Pointer.SetActiveRecursively(false);
		switch (levelPage)
		{
		case 1:
			section1Pointer.SetActiveRecursively(true);
			break;
		case 2:
			section2Pointer.SetActiveRecursively(true);
			break;
		case 3:
			section3Pointer.SetActiveRecursively(true);
			break;
		case 4:
			section4Pointer.SetActiveRecursively(true);
			break;
		case 5:
			section5Pointer.SetActiveRecursively(true);
			break;
		}
	}

	public virtual void MakeInputActive()
	{
		inputActive = true;
	}

	public virtual void ReturningNow()
	{
		// Setting all three button flags and re-enabling input; CanceledPurchase below does the
		// same.
		button1Down = true;
		button3Down = true;
		button4Down = true;
		inputActive = true;
	}

	public virtual void CanceledPurchase()
	{
		button1Down = true;
		button3Down = true;
		button4Down = true;
		inputActive = true;
	}

	public virtual void UpdatePurchase()
	{
		button1Down = true;
		inputActive = true;
		// The unlock button is hidden here, and button3Down and button4Down are left unchanged.
		unlockGameButton.SetActiveRecursively(false);
	}

	public virtual void PurchaseFailed(string error)
	{
	}

	public virtual void ShutOffAds()
	{
		// Only acts while ads are on. The stored "false" stops Start from requesting ads on later
		// visits, and the current ad is removed now.
		if (PlayerPrefs.GetString("showAds", "true") == "true")
		{
			PlayerPrefs.SetString("showAds", "false");
			adsScript.RemoveAd();
		}
	}

	public virtual void RepositionButtons()
	{
		// Called from Start when donations are full: the donation button is replaced by the thanks
		// button.
		donationButton.SetActive(false);
		thanksButton.SetActive(true);
	}

	public virtual void OnDestroy()
	{
		// adsScript is set only when ads were on in Start, so the null check skips removal
		// otherwise.
		if (adsScript != null)
		{
			adsScript.RemoveAd();
		}
	}

	public virtual void Main()
	{
	}
}
