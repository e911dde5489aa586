/*
 * Runs a tile-based level editor over a 23 by 9 grid. Each cell's state is five integers in the
 * static levelData.tileData, and the GameObjects drawn for it sit in the static tileObject array,
 * 15 slots per cell. AddObject turns the selected tile code (currentTile) into data and objects.
 * It relies on PurgeTile, the AddLadder, AddPole and AddTube builders and AddEdges to keep
 * vertical columns and side pieces consistent with neighbouring cells. BuildLevel replays stored
 * data through AddObject with rebuildingLevel set, so stored parameters are kept rather than
 * reset. Levels travel as comma-separated text in PlayerPrefs; Start and LoadLevelData parse it,
 * and SaveLevelData and CopyLevelData write it.
 */
using System.Collections;

using UnityEngine;

using UnityScript.Lang;

/// <summary>
/// Editor MonoBehaviour holding the toolbar buttons and prefabs set in the Inspector, plus editor
/// state. Many fields are static, so the grid, mode and flags are shared by every instance.
/// </summary>
[System.Serializable]
public class editorController : MonoBehaviour
{
	/// <summary>
	/// Toolbar buttons and prefabs. A button is highlighted by writing its material's _Emission
	/// colour. AddObject and the part builders clone the prefabs into tileObject slots.
	/// </summary>
	public editorSelectionMenu selectionMenuScript;
	public GameObject moveButton;
	public GameObject menuButton;
	public GameObject pickButton;
	public GameObject editButton;
	public GameObject deleteButton;
	public GameObject playButton;
	public GameObject tileSelectButton;
	public GameObject tileSelectIcon;
	/// <summary>
	/// Placeholder drawn in slot 0 of an empty cell. SetupGrid, LoadLevelData and erasing with the
	/// unused code instantiate it.
	/// </summary>
	public GameObject editorTile;
	public GameObject editMenu1;
	public GameObject editMenu2;
	/// <summary>
	/// Set active while LoadLevelData works. It is hidden at the end of BuildLevel, or when the
	/// requested key is missing.
	/// </summary>
	public GameObject loadingMessage;
	public GameObject playerObject;
	public GameObject robotObject;
	public GameObject floorObject;
	public GameObject gapObject;
	public GameObject ladderObject;
	public GameObject ladderHalfObject;
	public GameObject poleHalfObject;
	public GameObject floorPoleObject;
	public GameObject poleMidwayObject;
	public GameObject poleBottomObject;
	public GameObject poleGapObject;
	public GameObject poleGapTopObject;
	public GameObject tubeObject;
	public GameObject tubeBottomObject;
	public GameObject tubeTopObject;
	public GameObject crateObject;
	public GameObject computerObject;
	public GameObject floorTubeObject;
	public GameObject tubeBaseObject;
	public GameObject tubeBaseUpperObject;
	public GameObject wallColliderObject;
	public GameObject floorColliderObject;
	public GameObject sideLeftObject;
	public GameObject sideRightObject;
	public GameObject colorIndicatorObject;
	public GameObject crateCageObject;
	public GameObject wallObject;
	public GameObject coinObject;
	public GameObject triggerObject;
	public GameObject floorTriggerObject;
	public GameObject hidingObject;
	public GameObject zapperObject;
	public GameObject doorObject;
	public GameObject floorDoorObject;
	public GameObject crusherObject;
	public GameObject floorCrusherObject;
	public GameObject meteorObject;
	public GameObject treadmillObject;
	public GameObject floorTreadmillObject;
	public GameObject cradleObject;
	public GameObject transporterObject;
	public GameObject powerUpObject;
	public GameObject particleManager;
	/// <summary>
	/// Tile code that AddObject places. BuildLevel and ReplaceExtraItem overwrite it temporarily
	/// and restore the saved value afterwards, so during those calls it holds the stored tile
	/// rather than the user's choice.
	/// </summary>
	public int currentTile;
	public int previousTile;
	/// <summary>
	/// Mode codes are add 1, edit 2, delete 3, move 4, pick 5, load 6 and save 7. ChangeEditorMode
	/// lights the button matching currentEditMode.
	/// </summary>
	[System.NonSerialized]
	public static int currentEditMode = 1;
	[System.NonSerialized]
	public static int modeAdd = 1;
	[System.NonSerialized]
	public static int modeEdit = 2;
	[System.NonSerialized]
	public static int modeDelete = 3;
	[System.NonSerialized]
	public static int modeMove = 4;
	[System.NonSerialized]
	public static int modePick = 5;
	[System.NonSerialized]
	public static int modeLoad = 6;
	[System.NonSerialized]
	public static int modeSave = 7;
	/// <summary>
	/// The grid is 23 columns by 9 rows, as the saved level string is; SetupGrid sizes tileObject
	/// by them.
	/// </summary>
	[System.NonSerialized]
	public static int maxX = 23;
	[System.NonSerialized]
	public static int maxY = 9;
	[System.NonSerialized]
	public static int timerMax = 120;
	/// <summary>
	/// True while the pick menu of selectionMenuScript is open. ChangeEditorMode hides the menu and
	/// clears this flag once the mode is no longer pick.
	/// </summary>
	[System.NonSerialized]
	public static bool selectionActive;
	/// <summary>
	/// True while the two edit menus are shown. Leaving edit mode scales the menus to zero and
	/// clears this flag.
	/// </summary>
	[System.NonSerialized]
	public static bool editActive;
	/// <summary>
	/// Whether a player is on the grid. AddObject clears it and dims Play whenever the cell it
	/// overwrites holds a player (code 5 or a 5xx rider code). It sets it when a player is placed.
	/// </summary>
	[System.NonSerialized]
	public static bool playerAdded;
	/// <summary>
	/// Has no initializer, so it is 0, which is distinct from the other mode codes 1 to 7.
	/// </summary>
	[System.NonSerialized]
	public static int modeMenu;
	/// <summary>
	/// Objects drawn for each cell, indexed [x, y, slot]. Slot 0 holds the rider or editor
	/// placeholder, 1 the floor piece, 2 the main object, 3 and 4 the tube bases or the cage, 5 the
	/// colour indicator, 6 a crate, 11 and 12 the left and right edges, and 14 the wall collider.
	/// Most rebuild loops destroy every slot except 6, so a crate survives a tile change.
	/// </summary>
	[System.NonSerialized]
	public static GameObject[,,] tileObject;
	/// <summary>
	/// Tile codes. unused is never assigned and stays 0, the empty-cell code; the constructor sets
	/// the rest to 1 through 27. These numbers are stored as they are in tileData and in saved
	/// level strings.
	/// </summary>
	int unused;
	int floor;
	int ladder;
	int pole;
	int tube;
	int player;
	int robot;
	int computer;
	int crate;
	int crateCage;
	int wall;
	int coin;
	int hiding;
	int trigger;
	int zapper;
	int door;
	int crusher;
	int meteor;
	int treadmill;
	int cradle;
	int transporter;
	int armCrate;
	int hammer;
	int scaredRobots;
	int sleepingRobots;
	int magnet;
	int decoy;
	int robotToCrate;
	/// <summary>
	/// Rider facing that BuildLevel or ReplaceExtraItem hands to AddObject's robot rebuild branch.
	/// It is 0 for a bare robot code, 1 for a positive combined code and -1 for a negative one.
	/// </summary>
	int robotDirection;
	/// <summary>
	/// Set during BuildLevel and ReplaceExtraItem. It tells AddObject to keep the parameters
	/// already in tileData instead of writing defaults, and to draw column cells from their stored
	/// part codes.
	/// </summary>
	bool rebuildingLevel;
	public GameObject levelDataObject;
	public GameObject levelData;
	public levelData levelDataScript;
	public GameObject parseDatabase;
	public string currentLevelName;
	/// <summary>
	/// Save slot number, where -1 means none. Start pads it to three digits to build the
	/// PlayerPrefs keys.
	/// </summary>
	public int currentSaveSlot;
	public SpriteText levelNameText;
	public UITextField newLevelNameField;
	public UIManager EZGuiManager;
	/// <summary>
	/// Assigns the tile codes. Renumbering any of them changes how existing saved strings are read,
	/// because tileData stores the codes directly.
	/// </summary>
	public editorController()
	{
		floor = 1;
		ladder = 2;
		pole = 3;
		tube = 4;
		player = 5;
		robot = 6;
		this.computer = 7;
		this.crate = 8;
		crateCage = 9;
		this.wall = 10;
		this.coin = 11;
		hiding = 12;
		this.trigger = 13;
		zapper = 14;
		this.door = 15;
		this.crusher = 16;
		this.meteor = 17;
		treadmill = 18;
		this.cradle = 19;
		this.transporter = 20;
		armCrate = 21;
		this.hammer = 22;
		scaredRobots = 23;
		sleepingRobots = 24;
		this.magnet = 25;
		this.decoy = 26;
		robotToCrate = 27;
	}
	
	/// <summary>
	/// Reuses a scene object named levelData, or instantiates levelDataObject under that name, and
	/// caches its levelData component. Cell data itself is reached through the static
	/// levelData.tileData.
	/// </summary>
	public virtual void Awake()
	{
		this.levelData = GameObject.Find("levelData");
		if (this.levelData == null)
		{
			this.levelData = (GameObject)Object.Instantiate(levelDataObject);
			this.levelData.name = "levelData";
		}
		levelDataScript = (global::levelData)this.levelData.GetComponent("levelData");
	}
	
	/// <summary>
	/// Starts in add mode with the player tile selected and builds the placeholder grid. It then
	/// fills tileData, from memory or from PlayerPrefs, and calls BuildLevel. SetupGrid must run
	/// before BuildLevel, because AddObject reads and writes tileObject.
	/// </summary>
	public virtual void Start()
	{
		editorController.currentEditMode = editorController.modeAdd;
		this.currentTile = this.player;
		editorController.playerAdded = false;
		this.ChangeEditorMode();
		playButton.renderer.material.SetColor("_Emission", new Color(0.125f, 0.125f, 0.125f, 0));
		selectionMenuScript.UpdateTileIcon(this.currentTile);
		this.SetupGrid();
		// When levelActive is set, tileData is taken as already filled and is rebuilt without
		// parsing.
		if (global::levelData.levelActive)
		{
			this.currentLevelName = PlayerPrefs.GetString("currentLevelName", "[unsaved]");
			this.currentSaveSlot = PlayerPrefs.GetInt("currentSaveSlot", -1);
			// An argument of -1 only shows the stored tested flag, without changing it.
			this.UpdateLevelTested(-1);
			this.BuildLevel();
		}
		else
		{
			this.currentLevelName = PlayerPrefs.GetString("currentLevelName", "[unsaved]");
			this.currentSaveSlot = PlayerPrefs.GetInt("currentSaveSlot", -1);
			string workData = "-1";
			// Slot keys are padded to three digits: slot 5 reads userLevelData005, slot 42 reads
			// userLevelData042 and slot 123 reads userLevelData123. Slot -1 reads no key.
			if (currentSaveSlot == -1)
			{
				workData = "-1";
			} else if (currentSaveSlot > 99) {
			    	workData = PlayerPrefs.GetString("userLevelData" + currentSaveSlot, "-1");
				this.currentLevelName = PlayerPrefs.GetString("userLevelName" + currentSaveSlot, "[unsaved]");
			}
			 else if (currentSaveSlot > 9) {
			    	workData = PlayerPrefs.GetString("userLevelData0" + currentSaveSlot, "-1");
				this.currentLevelName = PlayerPrefs.GetString("userLevelName0" + currentSaveSlot, "[unsaved]");
			}
			 else {
				workData = PlayerPrefs.GetString("userLevelData00" + currentSaveSlot, "-1");
				this.currentLevelName = PlayerPrefs.GetString("userLevelName00" + currentSaveSlot, "[unsaved]");
			}
			// If the slot holds no data, the editor falls back to the autosaved workLevel text and
			// forgets the slot and the name.
			if (workData == "-1")
			{
				this.currentLevelName = "[unsaved]";
				this.currentSaveSlot = -1;
				workData = PlayerPrefs.GetString("workLevel", "-1");
			}
			this.UpdateLevelTested(-1);
			if (workData != "-1")
			{
				// The loaded text becomes the new workLevel.
				PlayerPrefs.SetString("workLevel", workData);
				// Each cell takes five comma-terminated integers, with x as the outer loop and y
				// as the inner loop, which is the order SaveLevelData writes: 23 × 9 × 5 = 1035
				// fields. cursor marks the start of a field, and nextComma is advanced to the
				// comma that ends it.
				int cursor = 0;
				int nextComma = 0;
				for (int x = 0; x < editorController.maxX; x++)
				{
					for (int y = 0; y < editorController.maxY; y++)
					{
						for (int i = 0; i < 5; i++)
						{
							for (; workData.Substring(nextComma, 1) != "," && nextComma < workData.Length; nextComma++)
							{
							}
							// For text beginning "-601,0,2,-1,0," the first pass reads -601, from
							// cursor 0 up to the comma at index 4; both indices then move to 5.
							global::levelData.tileData[x, y, i] = UnityBuiltins.parseInt(workData.Substring(cursor, nextComma - cursor));
							nextComma++;
							cursor = nextComma;
						}
					}
				}
				this.BuildLevel();
			}
		}
		// Menus start closed, and the player tile is selected again after BuildLevel has restored
		// its own saved value.
		editorController.selectionActive = false;
		editorController.editActive = false;
		this.currentTile = this.player;
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Lights the button for currentEditMode at emission 0.5 and dims the others at 0.125. Mode
	/// codes with no branch, such as load or save, leave the colours unchanged. It then closes the
	/// edit or pick menu when the new mode no longer owns it.
	/// </summary>
	public virtual void ChangeEditorMode()
	{
		Color dimColor = new Color(0.125f, 0.125f, 0.125f, 0);
		Color litColor = new Color(0.5f, 0.5f, 0.5f, 0);
		int mode = editorController.currentEditMode;
		if (mode == editorController.modeMenu)
		{
			menuButton.renderer.material.SetColor("_Emission", litColor);
			pickButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", dimColor);
			moveButton.renderer.material.SetColor("_Emission", dimColor);
			editButton.renderer.material.SetColor("_Emission", dimColor);
			deleteButton.renderer.material.SetColor("_Emission", dimColor);
		}
		else if (mode == editorController.modeAdd)
		{
			menuButton.renderer.material.SetColor("_Emission", dimColor);
			pickButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectButton.renderer.material.SetColor("_Emission", litColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", litColor);
			moveButton.renderer.material.SetColor("_Emission", dimColor);
			editButton.renderer.material.SetColor("_Emission", dimColor);
			deleteButton.renderer.material.SetColor("_Emission", dimColor);
		}
		else if (mode == editorController.modeEdit)
		{
			menuButton.renderer.material.SetColor("_Emission", dimColor);
			pickButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", dimColor);
			moveButton.renderer.material.SetColor("_Emission", dimColor);
			editButton.renderer.material.SetColor("_Emission", litColor);
			deleteButton.renderer.material.SetColor("_Emission", dimColor);
		}
		else if (mode == editorController.modeDelete)
		{
			menuButton.renderer.material.SetColor("_Emission", dimColor);
			pickButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", dimColor);
			moveButton.renderer.material.SetColor("_Emission", dimColor);
			editButton.renderer.material.SetColor("_Emission", dimColor);
			deleteButton.renderer.material.SetColor("_Emission", litColor);
		}
		else if (mode == editorController.modeMove)
		{
			menuButton.renderer.material.SetColor("_Emission", dimColor);
			pickButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", dimColor);
			moveButton.renderer.material.SetColor("_Emission", litColor);
			editButton.renderer.material.SetColor("_Emission", dimColor);
			deleteButton.renderer.material.SetColor("_Emission", dimColor);
		}
		else if (mode == editorController.modePick)
		{
			menuButton.renderer.material.SetColor("_Emission", dimColor);
			pickButton.renderer.material.SetColor("_Emission", litColor);
			tileSelectButton.renderer.material.SetColor("_Emission", dimColor);
			tileSelectIcon.renderer.material.SetColor("_Emission", dimColor);
			moveButton.renderer.material.SetColor("_Emission", dimColor);
			editButton.renderer.material.SetColor("_Emission", dimColor);
			deleteButton.renderer.material.SetColor("_Emission", dimColor);
		}
		// Scaling to zero hides the edit menus without deactivating them.
		if (editorController.currentEditMode != editorController.modeEdit && editorController.editActive)
		{
			editorController.editActive = false;
			editMenu1.transform.localScale = new Vector3(0, 0, 0);
			editMenu2.transform.localScale = new Vector3(0, 0, 0);
		}
		if (editorController.currentEditMode != editorController.modePick && editorController.selectionActive)
		{
			editorController.selectionActive = false;
			selectionMenuScript.HideMenu();
		}
	}
	
	/// <summary>
	/// Allocates tileObject with 15 slots per cell and puts a placeholder in slot 0 of every cell.
	/// Cells sit 4 units apart on x and 7 units apart on y, the spacing used throughout.
	/// </summary>
	public virtual void SetupGrid()
	{
		editorController.tileObject = new GameObject[editorController.maxX, editorController.maxY, 15];
		for (int y = 0; y < editorController.maxY; y++)
		{
			for (int x = 0; x < editorController.maxX; x++)
			{
				GameObject tile = editorController.tileObject[x, y, 0] = (GameObject)Object.Instantiate(editorTile, new Vector3(4 * x, 7 * y, 0), Quaternion.identity);
				string tileName = "editorTile";
				// Both coordinates are padded to two digits, so x 12, y 4 gives the name
				// editorTile1204.
				if (x < 10)
				{
					tileName += "0";
				}
				tileName += x;
				if (y < 10)
				{
					tileName += "0";
				}
				tileName += y;
				tile.name = tileName;
			}
		}
	}
	
	/// <summary>
	/// Places currentTile at cell (x, y), updating tileData and the cell's objects; selectedTile is
	/// not read. Field 0 holds either a base tile or a rider code times 100 plus the base. For
	/// example, 501 is a player on floor, 1102 is a coin on a ladder, and a negative 6xx is a robot
	/// facing the other way. Fields 1 to 3 hold per-tile parameters such as colour, part and
	/// direction, and field 4 holds the crate state. With rebuildingLevel set, stored parameters
	/// and parts are kept.
	/// </summary>
	public virtual void AddObject(GameObject selectedTile, int x, int y)
	{
		bool sameAbove = false;
		bool sameBelow = false;
		int extraItem = 0;
		int groupColor = 0;
		int groupDirection = 0;
		int baseTile;
		GameObject obj = null;
		Vector3 angles;
		// World position of the cell, using the same 4 by 7 spacing as SetupGrid.
		Vector3 tilePos = new Vector3(4 * x, 7 * y, 0);
		Color dimColor = new Color(0.125f, 0.125f, 0.125f, 0);
		// Alias of the shared array, so every write below changes levelData.tileData directly.
		int[,,] data = global::levelData.tileData;
		int tile = currentTile;
		// Erasing clears the cell to code 0, puts the placeholder back and drops the crate state.
		if (tile == unused)
		{
			// A player is either code 5 or a rider code 5xx, and dividing by 100 detects the
			// latter. Overwriting a player dims Play, as the other branches also do.
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			// PurgeTile runs while the old code is still in data, so the column neighbours can be
			// detached from this cell first.
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				Object.Destroy(tileObject[x, y, i]);
			}
			tileObject[x, y, 0] = (GameObject)Object.Instantiate(editorTile, tilePos, Quaternion.identity);
			data[x, y, 0] = unused;
			data[x, y, 4] = 0;
			// Filled neighbours get back the facing edges that AddEdges removed when this cell was filled.
			if (x > 0 && data[x - 1, y, 0] != unused && data[x - 1, y, 0] != this.meteor && tileObject[x - 1, y, 12] == null) AddEdgeRight(x - 1, y);
			if (x < maxX - 1 && data[x + 1, y, 0] != unused && data[x + 1, y, 0] != this.meteor && tileObject[x + 1, y, 11] == null) AddEdgeLeft(x + 1, y);
		}
		else if (tile == player)
		{
			// Strips a rider. v - v/100*100 keeps the last two digits with the sign of v, and Abs
			// drops the sign: -603 gives 3 (pole) and 501 gives 1 (floor).
			baseTile = Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
			// Riders are refused on doors, walls and meteors.
			if (baseTile != this.door && baseTile != this.wall && baseTile != this.meteor)
			{
				// Keeps a single player: the scan finds the previous player, destroys its object
				// and restores its base code, turning a bare code 5 into floor.
				if (playerAdded)
				{
					for (int row = 0; row < maxY; row++)
					{
						for (int col = 0; col < maxX; col++)
						{
							if (data[col, row, 0] / 100 == player || data[col, row, 0] == player)
							{
								Object.Destroy(tileObject[col, row, 0]);
								if (data[col, row, 0] == player)
								{
									data[col, row, 0] = floor;
								}
								else
								{
									data[col, row, 0] = data[col, row, 0] - data[col, row, 0] / 100 * 100;
								}
								break;
							}
						}
					}
				}
				Object.Destroy(tileObject[x, y, 0]);
				playerAdded = true;
				obj = tileObject[x, y, 0] = (GameObject)Object.Instantiate(playerObject, tilePos, Quaternion.identity);
				obj.name = "player";
				playButton.renderer.material.SetColor("_Emission", new Color(0.5f, 0.5f, 0.5f, 0));
				// On an empty cell, the player also gets a floor, a collider and edges, and the
				// cell is stored as 501.
				if (data[x, y, 0] == unused)
				{
					obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
					obj.name = "floor";
					Object.Destroy(obj.collider);
					obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
					obj.name = "wallCollider";
					data[x, y, 0] = player * 100 + floor;
					AddEdges(x, y);
				}
				else
				{
					// 500 is player times 100, and the base keeps its type, so a player on a
					// ladder becomes 502.
					data[x, y, 0] = 500 + Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
				}
			}
		}
		else if (tile == robot)
		{
			MonoBehaviour.print("Robot tile start:" + data[x, y, 0]);
			// On the rebuild path, the base tile was placed just before, so data holds only the
			// base code. For -601, BuildLevel first lays floor (data 1). This branch, with
			// robotDirection -1, then writes -(600 + 1) = -601 and turns the robot to 90 degrees.
			if (rebuildingLevel)
			{
				MonoBehaviour.print("REBUILDING ROBOT");
				obj = tileObject[x, y, 0] = (GameObject)Object.Instantiate(robotObject, tilePos, Quaternion.identity);
				obj.name = "robot";
				// A bare robot code 6 keeps its code and takes its facing from field 3 times -90
				// degrees.
				if (robotDirection == 0)
				{
					angles = obj.transform.eulerAngles;
					angles.y = -90 * data[x, y, 3];
					obj.transform.eulerAngles = angles;
				}
				else if (robotDirection == -1)
				{
					angles = obj.transform.eulerAngles;
					angles.y = 90;
					obj.transform.eulerAngles = angles;
					data[x, y, 0] = -(robot * 100 + data[x, y, 0]);
				}
				else if (robotDirection == 1)
				{
					angles = obj.transform.eulerAngles;
					angles.y = -90;
					obj.transform.eulerAngles = angles;
					data[x, y, 0] = robot * 100 + Mathf.Abs(data[x, y, 0]);
				}
			}
			else
			{
				MonoBehaviour.print("ADDING NEW ROBOT");
				// On the editing path, a new robot on an empty cell faces 90 degrees and is stored
				// as -601. On a cell that already holds a robot, the sign flips, which turns the
				// robot around. On any other base, the robot is stored with a negative code.
				baseTile = Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
				if (baseTile != this.door && baseTile != this.wall && baseTile != this.meteor)
				{
					if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
					{
						playerAdded = false;
						playButton.renderer.material.SetColor("_Emission", dimColor);
					}
					Object.Destroy(tileObject[x, y, 0]);
					obj = tileObject[x, y, 0] = (GameObject)Object.Instantiate(robotObject, tilePos, Quaternion.identity);
					obj.name = "robot";
					if (data[x, y, 0] == unused)
					{
						angles = obj.transform.eulerAngles;
						angles.y = 90;
						obj.transform.eulerAngles = angles;
						obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
						obj.name = "floor";
						Object.Destroy(obj.collider);
						obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
						obj.name = "wallCollider";
						data[x, y, 0] = -(robot * 100 + floor);
						AddEdges(x, y);
					}
					else if (Mathf.Abs(data[x, y, 0] / 100) == robot)
					{
						data[x, y, 0] = data[x, y, 0] * -1;
					}
					else
					{
						data[x, y, 0] = -(robot * 100 + Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100));
					}
					// A combined code faces -90 degrees when positive and 90 degrees when
					// negative; a bare code uses field 3 instead.
					if (Mathf.Abs(data[x, y, 0] / 100) == robot)
					{
						angles = obj.transform.eulerAngles;
						if (data[x, y, 0] > 0)
						{
							angles.y = -90;
						}
						else
						{
							angles.y = 90;
						}
						obj.transform.eulerAngles = angles;
					}
					else
					{
						angles = obj.transform.eulerAngles;
						angles.y = -90 * data[x, y, 3];
						obj.transform.eulerAngles = angles;
					}
				}
			}
			// The collider in slot 14 is recreated on every robot call, on both the rebuild and
			// the editing path.
			Object.Destroy(tileObject[x, y, 14]);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
		}
		else if (tile == floor)
		{
			// Floor replaces the whole cell but keeps a crate: slot 6 is skipped and field 4 is
			// left as it is.
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = floor;
			AddEdges(x, y);
		}
		else if (tile == ladder)
		{
			// During a rebuild, the stored part in field 2 decides the ladder's shape.
			if (rebuildingLevel)
			{
				AddLadder(x, y);
				AddEdges(x, y);
			}
			else
			{
				if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
				{
					playerAdded = false;
					playButton.renderer.material.SetColor("_Emission", dimColor);
				}
				PurgeTile(x, y);
				for (int i = 0; i < 15; i++)
				{
					if (i != 6) Object.Destroy(tileObject[x, y, i]);
				}
				// y + 1 is the row above, since higher y is drawn higher. The part code records
				// which neighbours join: 2 is alone, 1 is a top (joined below only), 0 is a middle
				// and -1 is a bottom (joined above only). Raw codes are compared here, so a ladder
				// carrying a rider (code 100 or more) does not match.
				if (y < maxY - 1 && currentTile == data[x, y + 1, 0]) sameAbove = true;
				if (y > 0 && currentTile == data[x, y - 1, 0]) sameBelow = true;
				if (!sameAbove && !sameBelow) data[x, y, 2] = 2;
				if (!sameAbove && sameBelow) data[x, y, 2] = 1;
				if (sameAbove && sameBelow) data[x, y, 2] = 0;
				if (sameAbove && !sameBelow) data[x, y, 2] = -1;
				AddLadder(x, y);
				AddEdges(x, y);
				// The neighbour above gains a link below, so bottom -1 becomes middle 0 and single
				// 2 becomes top 1. Its field 1 is copied into this cell.
				if (sameAbove)
				{
					if (data[x, y + 1, 2] == -1)
					{
						data[x, y + 1, 2] = 0;
						AddLadder(x, y + 1);
						AddEdges(x, y + 1);
						data[x, y, 1] = data[x, y + 1, 1];
					}
					else if (data[x, y + 1, 2] == 2)
					{
						data[x, y + 1, 2] = 1;
						AddLadder(x, y + 1);
						AddEdges(x, y + 1);
						data[x, y, 1] = data[x, y + 1, 1];
					}
				}
				// Mirror rule for the cell below: top 1 becomes middle 0, and single 2 becomes
				// bottom -1.
				if (sameBelow)
				{
					if (data[x, y - 1, 2] == 1)
					{
						data[x, y - 1, 2] = 0;
						AddLadder(x, y - 1);
						AddEdges(x, y - 1);
						data[x, y, 1] = data[x, y - 1, 1];
					}
					else if (data[x, y - 1, 2] == 2)
					{
						data[x, y - 1, 2] = -1;
						AddLadder(x, y - 1);
						AddEdges(x, y - 1);
						data[x, y, 1] = data[x, y - 1, 1];
					}
				}
			}
		}
		else if (tile == pole)
		{
			// A rebuild reuses the stored part and direction. A field 1 above -1 means the column
			// belongs to a colour group, so its indicator is drawn.
			if (rebuildingLevel)
			{
				AddPole(x, y);
				AddEdges(x, y);
				if (data[x, y, 1] > -1) AddColorIndicator(x, y);
			}
			else
			{
				if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
				{
					playerAdded = false;
					playButton.renderer.material.SetColor("_Emission", dimColor);
				}
				PurgeTile(x, y);
				for (int i = 0; i < 15; i++)
				{
					if (i != 6) Object.Destroy(tileObject[x, y, i]);
				}
				// Unlike the ladder test, this match strips riders, so a pole carrying a player or
				// robot still joins the column.
				if (y < maxY - 1 && currentTile == Mathf.Abs(data[x, y + 1, 0] - data[x, y + 1, 0] / 100 * 100)) sameAbove = true;
				if (y > 0 && currentTile == Mathf.Abs(data[x, y - 1, 0] - data[x, y - 1, 0] / 100 * 100)) sameBelow = true;
				if (!sameAbove && !sameBelow) data[x, y, 2] = 2;
				if (!sameAbove && sameBelow) data[x, y, 2] = 1;
				if (sameAbove && sameBelow) data[x, y, 2] = 0;
				if (sameAbove && !sameBelow) data[x, y, 2] = -1;
				// A new pole takes colour and direction from the pole above first, otherwise from
				// the one below; a lone pole gets -1 for both.
				if (sameAbove)
				{
					groupColor = data[x, y + 1, 1];
					groupDirection = data[x, y + 1, 3];
				}
				else if (sameBelow)
				{
					groupColor = data[x, y - 1, 1];
					groupDirection = data[x, y - 1, 3];
				}
				else
				{
					groupColor = -1;
					groupDirection = -1;
				}
				data[x, y, 1] = groupColor;
				data[x, y, 3] = groupDirection;
				AddPole(x, y);
				AddEdges(x, y);
				if (sameAbove)
				{
					MonoBehaviour.print("tile above:" + data[x, y + 1, 2]);
					if (data[x, y + 1, 2] == -1)
					{
						data[x, y + 1, 1] = groupColor;
						data[x, y + 1, 3] = groupDirection;
						data[x, y + 1, 2] = 0;
						extraItem = 0;
						// AddPole destroys the neighbour's rider object and sets its code to plain
						// pole, so the rider code is read first. Integer division keeps the sign:
						// -603 / 100 gives -6, which ReplaceExtraItem treats as a robot facing the
						// other way.
						if (Mathf.Abs(data[x, y + 1, 0]) > 100) extraItem = data[x, y + 1, 0] / 100;
						AddPole(x, y + 1);
						AddEdges(x, y + 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y + 1);
					}
					else if (data[x, y + 1, 2] == 2)
					{
						data[x, y + 1, 1] = groupColor;
						data[x, y + 1, 3] = groupDirection;
						data[x, y + 1, 2] = 1;
						extraItem = 0;
						if (Mathf.Abs(data[x, y + 1, 0]) > 100) extraItem = data[x, y + 1, 0] / 100;
						AddPole(x, y + 1);
						AddEdges(x, y + 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y + 1);
					}
				}
				if (sameBelow)
				{
					if (data[x, y - 1, 2] == 1)
					{
						data[x, y - 1, 1] = groupColor;
						data[x, y - 1, 3] = groupDirection;
						extraItem = 0;
						if (Mathf.Abs(data[x, y - 1, 0]) > 100) extraItem = data[x, y - 1, 0] / 100;
						data[x, y - 1, 2] = 0;
						AddPole(x, y - 1);
						AddEdges(x, y - 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y - 1);
					}
					else if (data[x, y - 1, 2] == 2)
					{
						data[x, y - 1, 1] = groupColor;
						data[x, y - 1, 3] = groupDirection;
						data[x, y - 1, 2] = -1;
						extraItem = 0;
						if (Mathf.Abs(data[x, y - 1, 0]) > 100) extraItem = data[x, y - 1, 0] / 100;
						AddPole(x, y - 1);
						AddEdges(x, y - 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y - 1);
					}
				}
				// Spreads direction and colour along the whole joined column, then redraws the
				// column's indicator.
				if (sameAbove || sameBelow)
				{
					UpdateDirection(x, y);
					UpdateGroup(x, y);
				}
			}
		}
		else if (tile == tube)
		{
			if (rebuildingLevel)
			{
				AddTube(x, y);
				AddEdges(x, y);
				if (data[x, y, 1] > -1) AddColorIndicator(x, y);
			}
			else
			{
				if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
				{
					playerAdded = false;
					playButton.renderer.material.SetColor("_Emission", dimColor);
				}
				PurgeTile(x, y);
				for (int i = 0; i < 15; i++)
				{
					if (i != 6) Object.Destroy(tileObject[x, y, i]);
				}
				// Tube placement follows the pole steps with AddTube as the builder. It also
				// copies the joining neighbour's colour into this cell.
				if (y < maxY - 1 && currentTile == Mathf.Abs(data[x, y + 1, 0] - data[x, y + 1, 0] / 100 * 100)) sameAbove = true;
				if (y > 0 && currentTile == Mathf.Abs(data[x, y - 1, 0] - data[x, y - 1, 0] / 100 * 100)) sameBelow = true;
				if (!sameAbove && !sameBelow) data[x, y, 2] = 2;
				if (!sameAbove && sameBelow) data[x, y, 2] = 1;
				if (sameAbove && sameBelow) data[x, y, 2] = 0;
				if (sameAbove && !sameBelow) data[x, y, 2] = -1;
				if (sameAbove)
				{
					groupColor = data[x, y + 1, 1];
					groupDirection = data[x, y + 1, 3];
				}
				else if (sameBelow)
				{
					groupColor = data[x, y - 1, 1];
					groupDirection = data[x, y - 1, 3];
				}
				else
				{
					groupColor = -1;
					groupDirection = -1;
				}
				data[x, y, 1] = groupColor;
				data[x, y, 3] = groupDirection;
				AddTube(x, y);
				AddEdges(x, y);
				if (sameAbove)
				{
					if (data[x, y + 1, 2] == -1)
					{
						data[x, y + 1, 1] = groupColor;
						data[x, y + 1, 3] = groupDirection;
						data[x, y + 1, 2] = 0;
						data[x, y, 1] = data[x, y + 1, 1];
						extraItem = 0;
						if (Mathf.Abs(data[x, y + 1, 0]) > 100) extraItem = data[x, y + 1, 0] / 100;
						AddTube(x, y + 1);
						AddEdges(x, y + 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y + 1);
					}
					else if (data[x, y + 1, 2] == 2)
					{
						data[x, y + 1, 1] = groupColor;
						data[x, y + 1, 3] = groupDirection;
						data[x, y + 1, 2] = 1;
						data[x, y, 1] = data[x, y + 1, 1];
						extraItem = 0;
						if (Mathf.Abs(data[x, y + 1, 0]) > 100) extraItem = data[x, y + 1, 0] / 100;
						AddTube(x, y + 1);
						AddEdges(x, y + 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y + 1);
					}
				}
				if (sameBelow)
				{
					if (data[x, y - 1, 2] == 1)
					{
						data[x, y - 1, 1] = groupColor;
						data[x, y - 1, 3] = groupDirection;
						data[x, y - 1, 2] = 0;
						data[x, y, 1] = data[x, y - 1, 1];
						extraItem = 0;
						if (Mathf.Abs(data[x, y - 1, 0]) > 100) extraItem = data[x, y - 1, 0] / 100;
						AddTube(x, y - 1);
						AddEdges(x, y - 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y - 1);
					}
					else if (data[x, y - 1, 2] == 2)
					{
						data[x, y - 1, 1] = groupColor;
						data[x, y - 1, 3] = groupDirection;
						data[x, y - 1, 2] = -1;
						data[x, y, 1] = data[x, y - 1, 1];
						extraItem = 0;
						if (Mathf.Abs(data[x, y - 1, 0]) > 100) extraItem = data[x, y - 1, 0] / 100;
						AddTube(x, y - 1);
						AddEdges(x, y - 1);
						if (extraItem != 0) ReplaceExtraItem(extraItem, x, y - 1);
					}
				}
				// The collider is rebuilt and the code reset to plain tube once the neighbours are
				// handled.
				Object.Destroy(tileObject[x, y, 14]);
				obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
				obj.name = "wallCollider";
				data[x, y, 0] = tube;
				if (sameAbove || sameBelow)
				{
					UpdateDirection(x, y);
					UpdateGroup(x, y);
				}
			}
		}
		else if (tile == this.crate)
		{
			// A field 4 from 10 to 19 means a crate is present. If its object exists in slot 6,
			// placing again cycles the colour instead of stacking a second crate.
			if (tileObject[x, y, 6] != null && data[x, y, 4] / 10 == 1)
			{
				MonoBehaviour.print("UPDATE CRATE");
				UpdateCrate(x, y);
			}
			else
			{
				MonoBehaviour.print("ADD NEW CRATE");
				// A crate needs floor beneath it, so an empty or computer cell is turned into
				// plain floor first; any other tile is kept.
				if (data[x, y, 0] == unused || data[x, y, 0] == this.computer)
				{
					for (int i = 0; i < 15; i++)
					{
						Object.Destroy(tileObject[x, y, i]);
					}
					obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
					obj.name = "floor";
					Object.Destroy(obj.collider);
					obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
					obj.name = "wallCollider";
					data[x, y, 0] = floor;
					AddEdges(x, y);
				}
				// Field 4 of 10 stands for crate colour 0. The crate sits at z -3, in front of the
				// tile.
				data[x, y, 4] = 10;
				obj = tileObject[x, y, 6] = (GameObject)Object.Instantiate(crateObject, new Vector3(4 * x, 7 * y, -3), Quaternion.identity);
				obj.name = "crate";
				obj.BroadcastMessage("UpdateColor", 0);
			}
		}
		else if (tile == this.computer)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(computerObject, tilePos, Quaternion.identity);
			obj.name = "computer";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.computer;
			data[x, y, 4] = 0;
			// On a rebuild, the stored colour is lowered by one so that UpdateComputer, which adds
			// one, lands back on it and repaints the screen. For example, 4 becomes 3 and returns
			// to 4, and 0 becomes -1 and returns to 0.
			if (rebuildingLevel)
			{
				data[x, y, 1] = data[x, y, 1] - 1;
				UpdateComputer(x, y);
			}
			else
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 0;
			}
			// A field 2 of zero hides the stopwatch, and a field 3 of zero hides the smoke.
			if (data[x, y, 2] == 0) tileObject[x, y, 2].SendMessage("HideStopwatch");
			if (data[x, y, 3] == 0) tileObject[x, y, 2].SendMessage("HideSmoke");
			AddEdges(x, y);
		}
		else if (tile == crateCage)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			// A new cage starts with colour 0, part 1 and direction -1, so AddCrateCage draws the
			// plain-floor variant.
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 1;
				data[x, y, 3] = -1;
			}
			AddCrateCage(x, y);
			AddEdges(x, y);
		}
		else if (tile == this.wall)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(wallObject, tilePos, Quaternion.identity);
			obj.name = "wall";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.wall;
			AddEdges(x, y);
		}
		else if (tile == this.coin)
		{
			baseTile = Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
			if (baseTile != this.door && baseTile != this.wall && baseTile != this.meteor)
			{
				if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
				{
					playerAdded = false;
					playButton.renderer.material.SetColor("_Emission", dimColor);
				}
				Object.Destroy(tileObject[x, y, 0]);
				obj = tileObject[x, y, 0] = (GameObject)Object.Instantiate(coinObject, tilePos, Quaternion.identity);
				obj.name = "coin";
				Object.Destroy(obj.collider);
				if (data[x, y, 0] == unused || data[x, y, 0] == this.coin)
				{
					obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
					obj.name = "floor";
					Object.Destroy(obj.collider);
					obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
					obj.name = "wallCollider";
					data[x, y, 0] = this.coin * 100 + floor;
					AddEdges(x, y);
				}
				else
				{
					data[x, y, 0] = this.coin * 100 + Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
				}
			}
		}
		else if (tile == this.trigger)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorTriggerObject, tilePos, Quaternion.identity);
			obj.name = "floorTrigger";
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(triggerObject, tilePos, Quaternion.identity);
			obj.name = "trigger";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.trigger;
			// New triggers default field 3 to -1, so they start without flicker; a field 3 of 1
			// turns the flicker on.
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = -1;
			}
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("TurnOnFlicker");
			}
			else
			{
				tileObject[x, y, 2].SendMessage("TurnOffFlicker");
			}
			AddColorIndicator(x, y);
			AddEdges(x, y);
		}
		else if (tile == hiding)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(hidingObject, tilePos, Quaternion.identity);
			obj.name = "hiding";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = hiding;
			AddEdges(x, y);
		}
		else if (tile == zapper)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(zapperObject, tilePos, Quaternion.identity);
			obj.name = "zapper";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = zapper;
			// Zappers, doors, crushers, meteors and treadmills default field 3 to 1. That gives a
			// zapper that is on, a closed door, a running crusher, meteor direction 1 and
			// treadmill direction 1.
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 1;
			}
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("TurnOn");
			}
			else
			{
				tileObject[x, y, 2].SendMessage("TurnOff");
			}
			AddColorIndicator(x, y);
			AddEdges(x, y);
		}
		else if (tile == this.door)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorDoorObject, tilePos, Quaternion.identity);
			obj.name = "floorDoor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(doorObject, tilePos, Quaternion.identity);
			obj.name = "door";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.door;
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 1;
			}
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("CloseDoor");
			}
			else
			{
				tileObject[x, y, 2].SendMessage("OpenDoor");
			}
			AddColorIndicator(x, y);
			AddEdges(x, y);
		}
		else if (tile == this.crusher)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorCrusherObject, tilePos, Quaternion.identity);
			obj.name = "floorCrusher";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(crusherObject, tilePos, Quaternion.identity);
			obj.name = "crusher";
			// The crusher is turned 180 degrees about y in the editor.
			angles = obj.transform.eulerAngles;
			angles.y = 180;
			obj.transform.eulerAngles = angles;
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.crusher;
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 1;
			}
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("CrushNowEditor");
			}
			else
			{
				tileObject[x, y, 2].SendMessage("StopCrusher");
			}
			AddColorIndicator(x, y);
			AddEdges(x, y);
		}
		else if (tile == this.meteor)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			// The meteor sits 2.5 units up and gets no floor and no edges. AddEdges treats a
			// meteor neighbour like an empty cell, so the cells beside it keep their side pieces.
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(meteorObject, new Vector3(4 * x, 7 * y + 2.5f, 0), Quaternion.identity);
			obj.name = "meteor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.meteor;
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 1;
			}
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("ChangeDirection", 1);
			}
			else
			{
				tileObject[x, y, 2].SendMessage("ChangeDirection", -1);
			}
			AddColorIndicator(x, y);
		}
		else if (tile == treadmill)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorTreadmillObject, tilePos, Quaternion.identity);
			obj.name = "floorTreadmill";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(treadmillObject, tilePos, Quaternion.identity);
			obj.name = "treadmill";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = treadmill;
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 1;
			}
			// Field 3 is passed straight through as the treadmill's direction.
			tileObject[x, y, 2].SendMessage("ReverseDirection", data[x, y, 3]);
			AddColorIndicator(x, y);
			AddEdges(x, y);
		}
		else if (tile == this.cradle)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			// A cradle shows a robot in slot 0 playing its cradleIdle clip.
			obj = tileObject[x, y, 0] = (GameObject)Object.Instantiate(robotObject, tilePos, Quaternion.identity);
			obj.name = "robot";
			obj.animation.Play("cradleIdle");
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(cradleObject, tilePos, Quaternion.identity);
			obj.name = "cradle";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.cradle;
			AddEdges(x, y);
			if (!rebuildingLevel)
			{
				data[x, y, 1] = 0;
				data[x, y, 2] = 0;
				data[x, y, 3] = 0;
			}
			AddColorIndicator(x, y);
		}
		else if (tile == this.transporter)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(transporterObject, tilePos, Quaternion.identity);
			obj.name = "transporter";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			data[x, y, 0] = this.transporter;
			AddEdges(x, y);
		}
		else if (tile == armCrate || tile == this.hammer || tile == scaredRobots || tile == sleepingRobots || tile == this.magnet || tile == this.decoy || tile == robotToCrate)
		{
			if (data[x, y, 0] / 100 == player || data[x, y, 0] == player)
			{
				playerAdded = false;
				playButton.renderer.material.SetColor("_Emission", dimColor);
			}
			PurgeTile(x, y);
			for (int i = 0; i < 15; i++)
			{
				if (i != 6) Object.Destroy(tileObject[x, y, i]);
			}
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(powerUpObject, tilePos, Quaternion.identity);
			obj.name = "powerUp";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
			obj.name = "wallCollider";
			// The SelectScreen index is the code minus 21, running from armCrate at 0 to
			// robotToCrate at 6. On a new placement, scared, sleeping and decoy default field 2 to
			// 10; the other power-ups set it to 0 on every placement.
			int powerUp = currentTile;
			if (powerUp == armCrate)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 0);
				data[x, y, 0] = armCrate;
				data[x, y, 2] = 0;
			}
			else if (powerUp == this.hammer)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 1);
				data[x, y, 0] = this.hammer;
				data[x, y, 2] = 0;
			}
			else if (powerUp == scaredRobots)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 2);
				data[x, y, 0] = scaredRobots;
				if (!rebuildingLevel) data[x, y, 2] = 10;
			}
			else if (powerUp == sleepingRobots)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 3);
				data[x, y, 0] = sleepingRobots;
				if (!rebuildingLevel) data[x, y, 2] = 10;
			}
			else if (powerUp == this.magnet)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 4);
				data[x, y, 0] = this.magnet;
				data[x, y, 2] = 0;
			}
			else if (powerUp == this.decoy)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 5);
				data[x, y, 0] = this.decoy;
				if (!rebuildingLevel) data[x, y, 2] = 10;
			}
			else if (powerUp == robotToCrate)
			{
				tileObject[x, y, 2].SendMessage("SelectScreen", 6);
				data[x, y, 0] = robotToCrate;
				data[x, y, 2] = 0;
			}
			AddEdges(x, y);
		}
	}
	
	/// <summary>
	/// Redraws a ladder cell from its part code in field 2, leaving the crate slot alone. Part 1
	/// gives a gap plus a half ladder, 0 a gap plus a full ladder, -1 floor plus a full ladder, and
	/// 2 floor plus a half ladder. The code is then set to plain ladder. Edges are not drawn here,
	/// so callers follow it with AddEdges.
	/// </summary>
	public virtual void AddLadder(int x, int y)
	{
		for (int i = 0; i < 15; i++)
		{
			if (i != 6) Object.Destroy(tileObject[x, y, i]);
		}
		GameObject obj = null;
		Vector3 tilePos = new Vector3(4 * x, 7 * y, 0);
		int part = global::levelData.tileData[x, y, 2];
		if (part == 1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(gapObject, tilePos, Quaternion.identity);
			obj.name = "gap";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(ladderHalfObject, tilePos, Quaternion.identity);
			obj.name = "ladderHalf";
			Object.Destroy(obj.collider);
		}
		else if (part == 0)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(gapObject, tilePos, Quaternion.identity);
			obj.name = "gap";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(ladderObject, tilePos, Quaternion.identity);
			obj.name = "ladder";
			Object.Destroy(obj.collider);
		}
		else if (part == -1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(ladderObject, tilePos, Quaternion.identity);
			obj.name = "ladder";
			Object.Destroy(obj.collider);
		}
		else if (part == 2)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(ladderHalfObject, tilePos, Quaternion.identity);
			obj.name = "ladderHalf";
			Object.Destroy(obj.collider);
		}
		obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
		obj.name = "wallCollider";
		global::levelData.tileData[x, y, 0] = ladder;
	}
	
	/// <summary>
	/// Tube version of AddLadder. The gap or floorTube piece and the tube body follow the part
	/// code, and the body is sent its position and the field 3 direction. Bottom and single cells
	/// add a base in slot 3; a single also adds the upper base in slot 4, and a top puts the upper
	/// base in slot 3.
	/// </summary>
	public virtual void AddTube(int x, int y)
	{
		for (int i = 0; i < 15; i++)
		{
			if (i != 6) Object.Destroy(tileObject[x, y, i]);
		}
		GameObject obj = null;
		Vector3 tilePos = new Vector3(4 * x, 7 * y, 0);
		int[,,] data = global::levelData.tileData;
		int part = data[x, y, 2];
		if (part == 1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(gapObject, tilePos, Quaternion.identity);
			obj.name = "gap";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(tubeTopObject, tilePos, Quaternion.identity);
			obj.name = "tubeTop";
			Object.Destroy(obj.collider);
			tileObject[x, y, 2].SendMessage("SetPosition", 1);
			tileObject[x, y, 2].SendMessage("SetDirection", data[x, y, 3]);
			obj = tileObject[x, y, 3] = (GameObject)Object.Instantiate(tubeBaseUpperObject, tilePos, Quaternion.identity);
			obj.name = "tubeBaseUpper";
			Object.Destroy(obj.collider);
		}
		else if (part == 0)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(gapObject, tilePos, Quaternion.identity);
			obj.name = "gap";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(tubeObject, tilePos, Quaternion.identity);
			obj.name = "tube";
			Object.Destroy(obj.collider);
			tileObject[x, y, 2].SendMessage("SetPosition", 0);
			tileObject[x, y, 2].SendMessage("SetDirection", data[x, y, 3]);
		}
		else if (part == -1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorTubeObject, tilePos, Quaternion.identity);
			obj.name = "floorTube";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(tubeBottomObject, tilePos, Quaternion.identity);
			obj.name = "tubeBottom";
			Object.Destroy(obj.collider);
			tileObject[x, y, 2].SendMessage("SetPosition", -1);
			tileObject[x, y, 2].SendMessage("SetDirection", data[x, y, 3]);
			obj = tileObject[x, y, 3] = (GameObject)Object.Instantiate(tubeBaseObject, tilePos, Quaternion.identity);
			obj.name = "tubeBase";
			Object.Destroy(obj.collider);
		}
		else if (part == 2)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorTubeObject, tilePos, Quaternion.identity);
			obj.name = "floorTube";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(tubeObject, tilePos, Quaternion.identity);
			obj.name = "tubeTop";
			Object.Destroy(obj.collider);
			tileObject[x, y, 2].SendMessage("SetPosition", 0);
			tileObject[x, y, 2].SendMessage("SetDirection", data[x, y, 3]);
			obj = tileObject[x, y, 3] = (GameObject)Object.Instantiate(tubeBaseObject, tilePos, Quaternion.identity);
			obj.name = "tubeBase";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 4] = (GameObject)Object.Instantiate(tubeBaseUpperObject, tilePos, Quaternion.identity);
			obj.name = "tubeBaseUpper";
			Object.Destroy(obj.collider);
		}
		obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
		obj.name = "wallCollider";
		data[x, y, 0] = tube;
	}
	
	/// <summary>
	/// Draws a cage from field 2. Part 1 puts it on plain floor, coloured by field 1. Part -1 puts
	/// it on a tube bottom that takes its direction from field 3, and names the cage by its colour.
	/// Any other part value gets only the collider.
	/// </summary>
	public virtual void AddCrateCage(int x, int y)
	{
		for (int i = 0; i < 15; i++)
		{
			if (i != 6) Object.Destroy(tileObject[x, y, i]);
		}
		GameObject obj = null;
		Vector3 tilePos = new Vector3(4 * x, 7 * y, 0);
		int[,,] data = global::levelData.tileData;
		int part = data[x, y, 2];
		if (part == 1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorObject, tilePos, Quaternion.identity);
			obj.name = "floor";
			obj = tileObject[x, y, 4] = (GameObject)Object.Instantiate(crateCageObject, tilePos, Quaternion.identity);
			obj.name = "crateCage0";
			Object.Destroy(obj.collider);
			crateArms arms = (crateArms)obj.GetComponent("crateArms");
			arms.UpdateColor(data[x, y, 1]);
		}
		else if (part == -1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorTubeObject, tilePos, Quaternion.identity);
			obj.name = "floorTube";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(tubeObject, tilePos, Quaternion.identity);
			obj.name = "tubeBottom";
			Object.Destroy(obj.collider);
			tubeBeam beam = (tubeBeam)obj.GetComponent("tubeBeam");
			beam.direction = data[x, y, 3];
			obj = tileObject[x, y, 3] = (GameObject)Object.Instantiate(tubeBaseObject, tilePos, Quaternion.identity);
			obj.name = "tubeBase";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 4] = (GameObject)Object.Instantiate(crateCageObject, tilePos, Quaternion.identity);
			obj.name = "crateCage" + data[x, y, 1];
			Object.Destroy(obj.collider);
		}
		obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
		obj.name = "wallCollider";
		data[x, y, 0] = crateCage;
	}
	
	/// <summary>
	/// Pole version of AddLadder, with pole gap and floor pieces. Only directions 1 and -1 are sent
	/// to the body; any other value leaves the body's own setting.
	/// </summary>
	public virtual void AddPole(int x, int y)
	{
		for (int i = 0; i < 15; i++)
		{
			if (i != 6) Object.Destroy(tileObject[x, y, i]);
		}
		GameObject obj = null;
		Vector3 tilePos = new Vector3(4 * x, 7 * y, 0);
		int[,,] data = global::levelData.tileData;
		int part = data[x, y, 2];
		if (part == 1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(poleGapTopObject, tilePos, Quaternion.identity);
			obj.name = "poleGapTop";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(poleHalfObject, tilePos, Quaternion.identity);
			obj.name = "poleHalf";
			Object.Destroy(obj.collider);
		}
		else if (part == 0)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(poleGapObject, tilePos, Quaternion.identity);
			obj.name = "poleGap";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(poleMidwayObject, tilePos, Quaternion.identity);
			obj.name = "poleMidway";
			Object.Destroy(obj.collider);
		}
		else if (part == -1)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorPoleObject, tilePos, Quaternion.identity);
			obj.name = "floorPole";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(poleBottomObject, tilePos, Quaternion.identity);
			obj.name = "poleBottom";
			Object.Destroy(obj.collider);
		}
		else if (part == 2)
		{
			obj = tileObject[x, y, 1] = (GameObject)Object.Instantiate(floorPoleObject, tilePos, Quaternion.identity);
			obj.name = "floorPole";
			Object.Destroy(obj.collider);
			obj = tileObject[x, y, 2] = (GameObject)Object.Instantiate(poleHalfObject, tilePos, Quaternion.identity);
			obj.name = "poleHalf";
			Object.Destroy(obj.collider);
		}
		if (data[x, y, 3] == 1) tileObject[x, y, 2].SendMessage("SetDirection", 1);
		if (data[x, y, 3] == -1) tileObject[x, y, 2].SendMessage("SetDirection", -1);
		obj = tileObject[x, y, 14] = (GameObject)Object.Instantiate(wallColliderObject, tilePos, Quaternion.identity);
		obj.name = "wallCollider";
		data[x, y, 0] = pole;
	}
	
	/// <summary>
	/// crateState / 10 == 1 holds for 10 to 19, the crate range. The colour sent is field 4 of
	/// tileData minus 10.
	/// </summary>
	public virtual void AdditionalObject(int crateState, int x, int y)
	{
		if (crateState / 10 == 1)
		{
			GameObject obj = tileObject[x, y, 6] = (GameObject)Object.Instantiate(crateObject, new Vector3(4 * x, 7 * y, -3), Quaternion.identity);
			obj.name = "crate";
			obj.BroadcastMessage("UpdateColor", global::levelData.tileData[x, y, 4] - 10);
		}
	}
	
	/// <summary>
	/// Re-derives the part code of a column cell from its neighbours and redraws the cell with the
	/// builder chosen by currentTile. It then corrects the parts of the cells above and below. Full
	/// codes are compared, so a cell with a rider counts as a different tile.
	/// </summary>
	public virtual void UpdateTile(int x, int y)
	{
		bool sameAbove = false;
		bool sameBelow = false;
		int[,,] data = global::levelData.tileData;
		if (y < maxY - 1 && data[x, y, 0] == data[x, y + 1, 0]) sameAbove = true;
		if (y > 0 && data[x, y, 0] == data[x, y - 1, 0]) sameBelow = true;
		int part = data[x, y, 2];
		// A single with a neighbour below becomes top 1; with one above, it becomes bottom -1. A
		// bottom carries the column's indicator, so the cell above re-runs AddColorIndicator,
		// which scans down to the new bottom.
		if (part == 2)
		{
			if (sameBelow)
			{
				data[x, y, 2] = 1;
				if (currentTile == ladder) AddLadder(x, y);
				else if (currentTile == tube) AddTube(x, y);
				else if (currentTile == pole) AddPole(x, y);
				AddEdges(x, y);
			}
			else if (sameAbove)
			{
				data[x, y, 2] = -1;
				if (currentTile == ladder)
				{
					AddLadder(x, y);
				}
				else if (currentTile == tube)
				{
					AddTube(x, y);
					AddColorIndicator(x, y + 1);
				}
				else if (currentTile == pole)
				{
					AddPole(x, y);
					AddColorIndicator(x, y + 1);
				}
				AddEdges(x, y);
			}
		}
		else if (part == 1)
		{
			if (sameAbove && sameBelow)
			{
				data[x, y, 2] = 0;
				if (currentTile == ladder) AddLadder(x, y);
				else if (currentTile == tube) AddTube(x, y);
				else if (currentTile == pole) AddPole(x, y);
				AddEdges(x, y);
			}
			else if (sameAbove)
			{
				data[x, y, 2] = -1;
				if (currentTile == ladder)
				{
					AddLadder(x, y);
				}
				else if (currentTile == tube)
				{
					AddTube(x, y);
					AddColorIndicator(x, y + 1);
				}
				else if (currentTile == pole)
				{
					AddPole(x, y);
					AddColorIndicator(x, y + 1);
				}
				AddEdges(x, y);
			}
		}
		else if (part == 0)
		{
			if (sameAbove)
			{
				data[x, y, 2] = -1;
				if (currentTile == ladder)
				{
					AddLadder(x, y);
				}
				else if (currentTile == tube)
				{
					AddTube(x, y);
					AddColorIndicator(x, y + 1);
				}
				else if (currentTile == pole)
				{
					AddPole(x, y);
					AddColorIndicator(x, y + 1);
				}
				AddEdges(x, y);
			}
			else if (sameBelow)
			{
				data[x, y, 2] = 1;
				if (currentTile == ladder) AddLadder(x, y);
				else if (currentTile == tube) AddTube(x, y);
				else if (currentTile == pole) AddPole(x, y);
				AddEdges(x, y);
			}
		}
		else if (part == -1)
		{
			if (sameBelow)
			{
				data[x, y, 2] = 1;
				if (currentTile == ladder) AddLadder(x, y);
				else if (currentTile == tube) AddTube(x, y);
				else if (currentTile == pole) AddPole(x, y);
				AddEdges(x, y);
			}
		}
		// If this cell now reaches upward (bottom or middle), the cell above must reach down, so 2
		// becomes 1 and -1 becomes 0. Otherwise the link is cut, so 0 becomes -1 and 1 becomes 2.
		if (sameAbove)
		{
			if (data[x, y, 2] == -1 || data[x, y, 2] == 0)
			{
				if (data[x, y + 1, 2] == 2) data[x, y + 1, 2] = 1;
				if (data[x, y + 1, 2] == -1) data[x, y + 1, 2] = 0;
			}
			else
			{
				if (data[x, y + 1, 2] == 0) data[x, y + 1, 2] = -1;
				if (data[x, y + 1, 2] == 1) data[x, y + 1, 2] = 2;
			}
			if (currentTile == ladder)
			{
				AddLadder(x, y + 1);
			}
			else if (currentTile == tube)
			{
				AddTube(x, y + 1);
				AddColorIndicator(x, y + 1);
			}
			else if (currentTile == pole)
			{
				AddPole(x, y + 1);
				AddColorIndicator(x, y + 1);
			}
			AddEdges(x, y + 1);
		}
		// Mirror rule for the cell below, driven by whether this cell now reaches downward.
		if (sameBelow)
		{
			if (data[x, y, 2] == 1 || data[x, y, 2] == 0)
			{
				if (data[x, y - 1, 2] == 2) data[x, y - 1, 2] = -1;
				if (data[x, y - 1, 2] == 1) data[x, y - 1, 2] = 0;
			}
			else
			{
				if (data[x, y - 1, 2] == 0) data[x, y - 1, 2] = 1;
				if (data[x, y - 1, 2] == -1) data[x, y - 1, 2] = 2;
			}
			if (currentTile == ladder)
			{
				AddLadder(x, y - 1);
			}
			else if (currentTile == tube)
			{
				AddTube(x, y - 1);
				AddColorIndicator(x, y - 1);
			}
			else if (currentTile == pole)
			{
				AddPole(x, y - 1);
				AddColorIndicator(x, y - 1);
			}
			AddEdges(x, y - 1);
		}
	}
	
	/// <summary>
	/// Detaches a plain ladder, pole or tube cell from its column before the cell is replaced,
	/// using its current code. Above it, top 1 becomes single 2 and middle 0 becomes bottom -1.
	/// Below it, bottom -1 becomes single 2 and middle 0 becomes top 1. Each neighbour is redrawn
	/// with its edges, and poles and tubes also refresh their indicator. The purged cell itself is
	/// not changed here.
	/// </summary>
	public virtual void PurgeTile(int x, int y)
	{
		bool sameAbove = false;
		bool sameBelow = false;
		int[,,] data = global::levelData.tileData;
		if (data[x, y, 0] == ladder || data[x, y, 0] == pole || data[x, y, 0] == tube)
		{
			if (y < maxY - 1 && data[x, y, 0] == data[x, y + 1, 0]) sameAbove = true;
			if (y > 0 && data[x, y, 0] == data[x, y - 1, 0]) sameBelow = true;
		}
		if (sameAbove)
		{
			int above = data[x, y + 1, 0];
			if (above == ladder)
			{
				if (data[x, y + 1, 2] == 1) data[x, y + 1, 2] = 2;
				if (data[x, y + 1, 2] == 0) data[x, y + 1, 2] = -1;
				AddLadder(x, y + 1);
				AddEdges(x, y + 1);
			}
			else if (above == pole)
			{
				if (data[x, y + 1, 2] == 1) data[x, y + 1, 2] = 2;
				if (data[x, y + 1, 2] == 0) data[x, y + 1, 2] = -1;
				AddPole(x, y + 1);
				AddEdges(x, y + 1);
				AddColorIndicator(x, y + 1);
			}
			else if (above == tube)
			{
				if (data[x, y + 1, 2] == 1) data[x, y + 1, 2] = 2;
				if (data[x, y + 1, 2] == 0) data[x, y + 1, 2] = -1;
				AddTube(x, y + 1);
				AddEdges(x, y + 1);
				AddColorIndicator(x, y + 1);
			}
		}
		if (sameBelow)
		{
			int below = data[x, y - 1, 0];
			if (below == ladder)
			{
				if (data[x, y - 1, 2] == -1) data[x, y - 1, 2] = 2;
				if (data[x, y - 1, 2] == 0) data[x, y - 1, 2] = 1;
				AddLadder(x, y - 1);
				AddEdges(x, y - 1);
			}
			else if (below == pole)
			{
				if (data[x, y - 1, 2] == -1) data[x, y - 1, 2] = 2;
				if (data[x, y - 1, 2] == 0) data[x, y - 1, 2] = 1;
				AddPole(x, y - 1);
				AddEdges(x, y - 1);
				AddColorIndicator(x, y - 1);
			}
			else if (below == tube)
			{
				if (data[x, y - 1, 2] == -1) data[x, y - 1, 2] = 2;
				if (data[x, y - 1, 2] == 0) data[x, y - 1, 2] = 1;
				AddTube(x, y - 1);
				AddEdges(x, y - 1);
				AddColorIndicator(x, y - 1);
			}
		}
	}
	
	/// <summary>
	/// Cycles the screen colour through 0 to 8, wrapping 8 back to 0, and repaints the screen.
	/// </summary>
	public virtual void UpdateComputer(int x, int y)
	{
		global::levelData.tileData[x, y, 1] = global::levelData.tileData[x, y, 1] + 1;
		if (global::levelData.tileData[x, y, 1] == 9) global::levelData.tileData[x, y, 1] = 0;
		global::computer screen = (global::computer)tileObject[x, y, 2].GetComponent("computer");
		screen.UpdateScreenColor(global::levelData.tileData[x, y, 1]);
	}
	
	/// <summary>
	/// Crate state runs from 10 to 18, and 18 wraps to 10; the colour sent is the state minus 10.
	/// </summary>
	public virtual void UpdateCrate(int x, int y)
	{
		global::levelData.tileData[x, y, 4] = global::levelData.tileData[x, y, 4] + 1;
		if (global::levelData.tileData[x, y, 4] == 19) global::levelData.tileData[x, y, 4] = 10;
		tileObject[x, y, 6].BroadcastMessage("UpdateColor", global::levelData.tileData[x, y, 4] - 10);
	}
	
	/// <summary>
	/// Cage colour cycles through 0 to 8 in the same way as the computer screen.
	/// </summary>
	public virtual void UpdateCrateCage(int x, int y)
	{
		global::levelData.tileData[x, y, 1] = global::levelData.tileData[x, y, 1] + 1;
		if (global::levelData.tileData[x, y, 1] == 9) global::levelData.tileData[x, y, 1] = 0;
		crateArms arms = (crateArms)tileObject[x, y, 4].GetComponent("crateArms");
		arms.UpdateColor(global::levelData.tileData[x, y, 1]);
	}
	
	/// <summary>
	/// Gives a filled cell side pieces where it borders the grid edge, an empty cell or a meteor.
	/// Where it borders another filled cell, it destroys that neighbour's facing piece (slot 12 of
	/// the left neighbour, slot 11 of the right one), since the two cells now join. This cell's own
	/// existing pieces are not removed here.
	/// </summary>
	public virtual void AddEdges(int x, int y)
	{
		bool edgeLeft = false;
		bool edgeRight = false;
		int[,,] data = global::levelData.tileData;
		if (x == 0)
		{
			edgeLeft = true;
		}
		else if (data[x - 1, y, 0] == unused || data[x - 1, y, 0] == this.meteor)
		{
			edgeLeft = true;
		}
		else
		{
			Object.Destroy(tileObject[x - 1, y, 12]);
		}
		if (x == maxX - 1)
		{
			edgeRight = true;
		}
		else if (data[x + 1, y, 0] == unused || data[x + 1, y, 0] == this.meteor)
		{
			edgeRight = true;
		}
		else
		{
			Object.Destroy(tileObject[x + 1, y, 11]);
		}
		if (edgeLeft) AddEdgeLeft(x, y);
		if (edgeRight) AddEdgeRight(x, y);
	}
	
	/// <summary>
	/// The side piece's collider is removed right after it is created.
	/// </summary>
	public virtual void AddEdgeLeft(int x, int y)
	{
		tileObject[x, y, 11] = (GameObject)Object.Instantiate(sideLeftObject, new Vector3(4 * x, 7 * y, 0), Quaternion.identity);
		Object.Destroy(tileObject[x, y, 11].collider);
	}
	
	public virtual void AddEdgeRight(int x, int y)
	{
		tileObject[x, y, 12] = (GameObject)Object.Instantiate(sideRightObject, new Vector3(4 * x, 7 * y, 0), Quaternion.identity);
		Object.Destroy(tileObject[x, y, 12].collider);
	}
	
	/// <summary>
	/// Sends this pole or tube's field 3 direction to its body and copies it along the column.
	/// Copying goes upward until a non-matching tile or a bottom (-1), which starts another column,
	/// and downward until a top (1). Poles send only 1 or -1, mapping anything but 1 to -1; tubes
	/// pass the value through unchanged.
	/// </summary>
	public virtual void UpdateDirection(int x, int y)
	{
		int[,,] data = global::levelData.tileData;
		int baseTile = Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
		if (baseTile == pole)
		{
			if (data[x, y, 3] == 1)
			{
				tileObject[x, y, 2].SendMessage("SetDirection", 1);
			}
			else
			{
				tileObject[x, y, 2].SendMessage("SetDirection", -1);
			}
			if (y < maxY - 1)
			{
				for (int row = y + 1; row < maxY; row++)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == pole && data[x, row, 2] != -1)
					{
						data[x, row, 3] = data[x, y, 3];
						if (data[x, row, 3] == 1)
						{
							tileObject[x, row, 2].SendMessage("SetDirection", 1);
						}
						else
						{
							tileObject[x, row, 2].SendMessage("SetDirection", -1);
						}
					}
					else
					{
						break;
					}
				}
			}
			if (y > 0)
			{
				for (int row = y - 1; row >= 0; row--)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == pole && data[x, row, 2] != 1)
					{
						data[x, row, 3] = data[x, y, 3];
						if (data[x, row, 3] == 1)
						{
							tileObject[x, row, 2].SendMessage("SetDirection", 1);
						}
						else
						{
							tileObject[x, row, 2].SendMessage("SetDirection", -1);
						}
					}
					else
					{
						break;
					}
				}
			}
		}
		else if (baseTile == tube)
		{
			tileObject[x, y, 2].SendMessage("SetDirection", data[x, y, 3]);
			if (y < maxY - 1)
			{
				for (int row = y + 1; row < maxY; row++)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == tube && data[x, row, 2] != -1)
					{
						data[x, row, 3] = data[x, y, 3];
						tileObject[x, row, 2].SendMessage("SetDirection", data[x, row, 3]);
					}
					else
					{
						break;
					}
				}
			}
			if (y > 0)
			{
				for (int row = y - 1; row >= 0; row--)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == tube && data[x, row, 2] != 1)
					{
						data[x, row, 3] = data[x, y, 3];
						tileObject[x, row, 2].SendMessage("SetDirection", data[x, row, 3]);
					}
					else
					{
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Copies field 1, the group colour, along the joined column using the same stopping rules as
	/// UpdateDirection, then redraws the indicator.
	/// </summary>
	public virtual void UpdateGroup(int x, int y)
	{
		int[,,] data = global::levelData.tileData;
		int baseTile = Mathf.Abs(data[x, y, 0] - data[x, y, 0] / 100 * 100);
		if (baseTile == pole || baseTile == tube)
		{
			if (y < maxY - 1)
			{
				for (int row = y + 1; row < maxY; row++)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == baseTile && data[x, row, 2] != -1)
					{
						data[x, row, 1] = data[x, y, 1];
					}
					else
					{
						break;
					}
				}
			}
			if (y > 0)
			{
				for (int row = y - 1; row >= 0; row--)
				{
					if (Mathf.Abs(data[x, row, 0] - data[x, row, 0] / 100 * 100) == baseTile && data[x, row, 2] != 1)
					{
						data[x, row, 1] = data[x, y, 1];
					}
					else
					{
						break;
					}
				}
			}
		}
		AddColorIndicator(x, y);
	}
	
	/// <summary>
	/// Keeps one indicator per colour group, in slot 5. Bottoms (-1), singles (2) and codes 13 to
	/// 19 draw it on their own cell. Middle and top cells scan down to the nearest bottom and draw
	/// it there, in that row's colour. A colour of -1 removes the indicator from the cell or from
	/// its column bottom. Example: called on row 4 of a column at rows 2 to 4, the scan passes row
	/// 3 (0) and stops at row 2 (-1).
	/// </summary>
	public virtual void AddColorIndicator(int x, int y)
	{
		colorIndicator indicator = null;
		int groupBase = -1;
		int[,,] data = global::levelData.tileData;
		if (data[x, y, 1] != -1)
		{
			// && binds tighter than ||, so the 13 to 19 range test forms one alternative. That
			// range covers trigger, zapper, door, crusher, meteor, treadmill and cradle.
			if (data[x, y, 2] == -1 || data[x, y, 2] == 2 || data[x, y, 0] > 12 && data[x, y, 0] < 20)
			{
				Object.Destroy(tileObject[x, y, 5]);
				// The indicator sits 0.3 units up. Any previous one is destroyed first, so the
				// slot holds a single indicator.
				tileObject[x, y, 5] = (GameObject)Object.Instantiate(colorIndicatorObject, new Vector3(4 * x, 7 * y + 0.3f, 0), Quaternion.identity);
				indicator = (colorIndicator)tileObject[x, y, 5].GetComponent("colorIndicator");
			}
			else if (y > 0)
			{
				for (int row = y - 1; row >= 0; row--)
				{
					if (data[x, row, 2] == -1)
					{
						Object.Destroy(tileObject[x, row, 5]);
						tileObject[x, row, 5] = (GameObject)Object.Instantiate(colorIndicatorObject, new Vector3(4 * x, 7 * row + 0.3f, 0), Quaternion.identity);
						groupBase = row;
						indicator = (colorIndicator)tileObject[x, groupBase, 5].GetComponent("colorIndicator");
						break;
					}
				}
			}
			if (groupBase > -1)
			{
				indicator.UpdateColor(data[x, groupBase, 1]);
			}
			else if (indicator != null)
			{
				indicator.UpdateColor(data[x, y, 1]);
			}
		}
		else
		{
			if (data[x, y, 2] == -1) Object.Destroy(tileObject[x, y, 5]);
			if (data[x, y, 2] != -1 && y > 0)
			{
				for (int row = y - 1; row >= 0; row--)
				{
					if (data[x, row, 2] == -1)
					{
						Object.Destroy(tileObject[x, row, 5]);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Replays every non-empty cell through AddObject with rebuildingLevel set, x outer and y
	/// inner. A bare code needs one call; a combined code needs two, first the base and then the
	/// rider, with robotDirection taken from the sign. For -601 the base is 601 - 600 = 1 (floor)
	/// and the robot faces -1; for 1102 a ladder is rebuilt and then a coin. A non-zero field 4
	/// then restores the crate.
	/// </summary>
	public virtual void BuildLevel()
	{
		int savedTile = currentTile;
		int[,,] data = global::levelData.tileData;
		rebuildingLevel = true;
		for (int x = 0; x < maxX; x++)
		{
			for (int y = 0; y < maxY; y++)
			{
				if (data[x, y, 0] != unused)
				{
					// Codes below 100 in magnitude are bare tiles with no rider.
					if (Mathf.Abs(data[x, y, 0]) < 100)
					{
						robotDirection = 0;
						currentTile = data[x, y, 0];
						AddObject(tileObject[x, y, 0], x, y);
					}
					else
					{
						MonoBehaviour.print(" tileData:" + data[x, y, 0]);
						int extraItem = Mathf.Abs(data[x, y, 0] / 100);
						currentTile = Mathf.Abs(data[x, y, 0]) - extraItem * 100;
						robotDirection = 1;
						if (data[x, y, 0] < 0) robotDirection = -1;
						MonoBehaviour.print("robotDirection:" + robotDirection);
						AddObject(tileObject[x, y, 0], x, y);
						// Only player, robot and coin are recognised as riders; any other rider
						// value makes the second call re-add the base tile.
						if (extraItem == player) currentTile = player;
						if (extraItem == robot) currentTile = robot;
						if (extraItem == this.coin) currentTile = this.coin;
						AddObject(tileObject[x, y, 0], x, y);
					}
					if (data[x, y, 4] != 0) AdditionalObject(data[x, y, 4], x, y);
				}
			}
		}
		currentTile = savedTile;
		rebuildingLevel = false;
		// Hides the loading message shown by LoadLevelData.
		loadingMessage.active = false;
	}
	
	/// <summary>
	/// Writes the grid to PlayerPrefs under levelName as 1035 integers, each followed by a comma,
	/// in the x-outer, y-inner order that Start and LoadLevelData parse. levelString starts as
	/// null, which C# string concatenation treats as empty.
	/// </summary>
	public virtual void SaveLevelData(string levelName)
	{
		string levelString = null;
		int[,,] data = global::levelData.tileData;
		for (int x = 0; x < maxX; x++)
		{
			for (int y = 0; y < maxY; y++)
			{
				if (data[x, y, 4] != 0) MonoBehaviour.print("Crate slot:" + data[x, y, 4]);
				levelString += data[x, y, 0] + "," + data[x, y, 1] + "," + data[x, y, 2] + "," + data[x, y, 3] + "," + data[x, y, 4] + ",";
			}
		}
		MonoBehaviour.print("Saving level: " + levelName);
		PlayerPrefs.SetString(levelName, levelString);
		MonoBehaviour.print("Data:" + levelString);
	}
	
	/// <summary>
	/// Builds the same text as SaveLevelData and puts it on the system clipboard through a
	/// TextEditor created for the copy.
	/// </summary>
	public virtual void CopyLevelData()
	{
		string levelString = null;
		int[,,] data = global::levelData.tileData;
		for (int x = 0; x < maxX; x++)
		{
			for (int y = 0; y < maxY; y++)
			{
				levelString += data[x, y, 0] + "," + data[x, y, 1] + "," + data[x, y, 2] + "," + data[x, y, 3] + "," + data[x, y, 4] + ",";
			}
		}
		TextEditor editor = new TextEditor();
		editor.content = new GUIContent(levelString);
		editor.SelectAll();
		editor.Copy();
		MonoBehaviour.print("Exported to clipboard");
	}
	
	/// <summary>
	/// Copies the text stored under the solution key, or an empty string if the key is absent.
	/// </summary>
	public virtual void CopySolutionData()
	{
		TextEditor editor = new TextEditor();
		editor.content = new GUIContent(PlayerPrefs.GetString("solution", string.Empty));
		editor.SelectAll();
		editor.Copy();
		MonoBehaviour.print("Exported to clipboard");
	}
	
	/// <summary>
	/// Coroutine that shows the loading message, then resumes after the next fixed update rather
	/// than in the calling frame. It marks the level untested, parses the text stored under
	/// levelName and rebuilds the grid. A missing key reads as -1 and leaves the grid as it was.
	/// </summary>
	public virtual IEnumerator LoadLevelData(string levelName)
	{
		this.loadingMessage.active = true;
		yield return new WaitForFixedUpdate();
		this.UpdateLevelTested(0);
		string workData = PlayerPrefs.GetString(levelName, "-1");
		MonoBehaviour.print("workdata:" + workData);
		if (workData != "-1")
		{
			// Only a player in the loaded level lights Play again.
			editorController.playerAdded = false;
			this.playButton.renderer.material.SetColor("_Emission", new Color(0.125f, 0.125f, 0.125f, 0));
			int cursor = 0;
			int nextComma = 0;
			for (int x = 0; x < editorController.maxX; x++)
			{
				for (int y = 0; y < editorController.maxY; y++)
				{
					// Every slot is destroyed and a placeholder put back before the cell is
					// parsed, so the rebuild starts from empty cells.
					for (int i = 0; i < 15; i++)
					{
						Object.Destroy(editorController.tileObject[x, y, i]);
					}
					editorController.tileObject[x, y, 0] = (GameObject)Object.Instantiate(this.editorTile, new Vector3(4 * x, 7 * y, 0), Quaternion.identity);
					for (int i = 0; i < 5; i++)
					{
						for (; workData.Substring(nextComma, 1) != "," && nextComma < workData.Length; nextComma++)
						{
						}
						global::levelData.tileData[x, y, i] = UnityBuiltins.parseInt(workData.Substring(cursor, nextComma - cursor));
						nextComma++;
						cursor = nextComma;
					}
				}
			}
			this.BuildLevel();
		}
		else
		{
			this.loadingMessage.active = false;
			MonoBehaviour.print("Can't find level");
		}
	}
	
	/// <summary>
	/// Puts a rider back onto a rebuilt column cell, as a rebuild does, and keeps the selected tile.
	/// The robot code's sign picks its facing, and any other value just re-adds whatever tile is
	/// currently selected.
	/// </summary>
	public virtual void ReplaceExtraItem(int replaceItem, int x, int y)
	{
		int savedTile = currentTile;
		if (replaceItem == player)
		{
			currentTile = player;
		}
		else if (replaceItem == -robot)
		{
			robotDirection = -1;
			currentTile = robot;
		}
		else if (replaceItem == robot)
		{
			robotDirection = 1;
			currentTile = robot;
		}
		else if (replaceItem == this.coin)
		{
			currentTile = this.coin;
		}
		// rebuildingLevel sends a robot through the rebuild branch, where robotDirection sets both
		// its facing and its sign. For -6 the stored code becomes -(600 + base).
		rebuildingLevel = true;
		AddObject(tileObject[x, y, 0], x, y);
		rebuildingLevel = false;
		currentTile = savedTile;
	}
	
	/// <summary>
	/// An argument of -1 shows the stored levelTested flag, where a missing flag reads as 0 and
	/// shows No. Arguments 0 and 1 store the flag and show it. Any other value changes nothing.
	/// </summary>
	public virtual void UpdateLevelTested(int nowTested)
	{
		if (nowTested == -1)
		{
			if (PlayerPrefs.GetInt("levelTested") == 0)
			{
				levelNameText.Text = "Level: " + currentLevelName + "     Tested: No";
			}
			else
			{
				levelNameText.Text = "Level: " + currentLevelName + "     Tested: Yes";
			}
		}
		else if (nowTested == 0)
		{
			levelNameText.Text = "Level: " + currentLevelName + "     Tested: No";
			PlayerPrefs.SetInt("levelTested", 0);
		}
		else if (nowTested == 1)
		{
			levelNameText.Text = "Level: " + currentLevelName + "     Tested: Yes";
			PlayerPrefs.SetInt("levelTested", 1);
		}
	}
	
	public virtual void Main()
	{
	}
}
