/*
 * Builds a playable level scene from a grid of integer tile codes, placing each grid cell (x, y)
 * at world position (x * 4, y * 7, 0). Start finds the shared gc controller and the levelData
 * object and allocates the color-flag and transporter arrays. The BuildLevel coroutine then reads
 * the static levelData.tileData grid. A first pass places the player and the camera target. A
 * second pass decodes every other nonzero cell into gc.tileData, instantiates the matching
 * prefabs, registers interactive objects in gc.tileObject, updates the gc counters and widens the
 * occupied bounds. AddEdges and AddColorIndicator are helpers called per cell; after a one-frame
 * yield the used indicator groups are recolored, the transporter arrow table is filled, the camera
 * is fitted and background fighters are spawned, and ActivatePlayer later enables the player
 * controller that BuildLevel left disabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class levelManager : MonoBehaviour
{
    /// <summary>
    /// Component of the scene object named levelData, looked up in Start; BuildLevel reads the grid
    /// through the static levelData.tileData rather than through this reference.
    /// </summary>
    public levelData levelDataScript;
    /// <summary>
    /// Shared game controller found in Start; BuildLevel resets its counters and fills its tileData
    /// copy of the grid, its tileObject table of placed objects and its transporter list.
    /// </summary>
    public gc gc;
    public GameObject floorObject;
    public GameObject floorLadderObject;
    public GameObject floorPoleObject;
    public GameObject floorTubeObject;
    public GameObject edgeLeftObject;
    public GameObject edgeRightObject;
    public GameObject ladderObject;
    public GameObject ladderMidwayObject;
    public GameObject ladderHalfObject;
    public GameObject ladderGapObject;
    public GameObject poleBottomObject;
    public GameObject poleHalfObject;
    public GameObject poleGapObject;
    public GameObject poleGapTopObject;
    public GameObject poleMidwayObject;
    public GameObject tubeUpperObject;
    public GameObject tubeLowerObject;
    /// <summary>
    /// Tube bodies for vertical runs of 2 to 9 cells; BuildLevel picks one by the run length it
    /// counts upward from a tube bottom cell.
    /// </summary>
    public GameObject tube2Seg;
    public GameObject tube3Seg;
    public GameObject tube4Seg;
    public GameObject tube5Seg;
    public GameObject tube6Seg;
    public GameObject tube7Seg;
    public GameObject tube8Seg;
    public GameObject tube9Seg;
    /// <summary>
    /// Crate-tube counterparts of the tube bodies above, chosen the same way from the length of a
    /// run of crate-tube cells.
    /// </summary>
    public GameObject crates2Seg;
    public GameObject crates3Seg;
    public GameObject crates4Seg;
    public GameObject crates5Seg;
    public GameObject crates6Seg;
    public GameObject crates7Seg;
    public GameObject crates8Seg;
    public GameObject crates9Seg;
    public GameObject tubeMidwayObject;
    public GameObject tubeBottomObject;
    public GameObject tubeGapObject;
    public GameObject tubeGapTopObject;
    public GameObject tubeBaseObject;
    public GameObject tubeBaseUpperObject;
    public GameObject crateTubeTop;
    public GameObject crateTubeMiddle;
    public GameObject crateTubeBottom;
    public GameObject gapBeamObject;
    public GameObject playerObject;
    public GameObject robotObject;
    public GameObject computerObject;
    public GameObject crateObject;
    public GameObject crateCageObject;
    public GameObject colorIndicatorObject;
    public GameObject colorIndicatorBaseObject;
    /// <summary>
    /// Controller on the spawned player; BuildLevel stores it here disabled and ActivatePlayer
    /// switches it on.
    /// </summary>
    public playerController playerControllerScript;
    /// <summary>
    /// Prefab spawned on the player start cell and renamed cameraTarget before the main camera is
    /// told to start tracking.
    /// </summary>
    public GameObject cameraTarget;
    public camera cameraScript;
    /// <summary>
    /// Parent for floors, ladders, gap pieces and edges built from the grid.
    /// </summary>
    public GameObject floorGroup;
    public GameObject colorGroup;
    public GameObject ghostCrate;
    public GameObject ghostCrateGroup;
    public GameObject tubeBaseGroup;
    public GameObject tubeGroup;
    public GameObject wallObject;
    public GameObject coinObject;
    public GameObject hidingObject;
    public GameObject triggerObject;
    public GameObject floorTriggerObject;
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
    public GameObject hammerObject;
    public GameObject magnetObject;
    public GameObject decoyObject;
    public GameObject blackTransparent;
    public GameObject earth;
    public GameObject alienFighter;
    public GameObject inGameTutorialMenuPrefab;
    /// <summary>
    /// Static, so the spawned in-game tutorial is shared by every levelManager instance; BuildLevel
    /// sets it only for the first level.
    /// </summary>
    [NonSerialized]
    public static GameObject inGameTutorialMenuObject;
    public GameObject tutorialMenuPrefab;
    /// <summary>
    /// Static like the in-game tutorial above; BuildLevel sets it when a listed tutorial level is
    /// loaded and playSolution is not 1.
    /// </summary>
    [NonSerialized]
    public static GameObject tutorialMenuObject;
    public GameObject fingerPressSquare;
    private GameObject currentTubeGroup;
    public GameObject HUDcamera;
    /// <summary>
    /// One flag per indicator color 0 to 8, set by AddColorIndicator when an indicator joins that
    /// color's group; BuildLevel uses the flags to enable and recolor only groups that received an
    /// indicator.
    /// </summary>
    public bool[] activateColorIndicator;
    /// <summary>
    /// Parent groups for color indicators, in color index order 0 red, 1 green, 2 blue, 3 yellow, 4
    /// purple, 5 light blue, 6 white, 7 grey, 8 orange, as mapped in AddColorIndicator.
    /// </summary>
    public GameObject colorIndicatorGroupObjectRed;
    public GameObject colorIndicatorGroupObjectGreen;
    public GameObject colorIndicatorGroupObjectBlue;
    public GameObject colorIndicatorGroupObjectYellow;
    public GameObject colorIndicatorGroupObjectPurple;
    public GameObject colorIndicatorGroupObjectLtBlue;
    public GameObject colorIndicatorGroupObjectWhite;
    public GameObject colorIndicatorGroupObjectGrey;
    public GameObject colorIndicatorGroupObjectOrange;
    /// <summary>
    /// Arrow code from transporter i toward transporter j, both indexed by their slot in
    /// gc.transporterList; 9 by 9 matches the limit of 9 transporter slots handed out in
    /// BuildLevel.
    /// </summary>
    private int[,] transporterArrowQuad;
    /// <summary>
    /// Occupied column and row bounds in grid units, collected during BuildLevel and passed to
    /// cameraScript.PositionCamera.
    /// </summary>
    public int maxX;
    public int minX;
    public int maxY;
    public int minY;

    public virtual void Start()
    {
        // Both lookups go by exact scene object name and component name string, so the scene must
        // contain objects called gameController and levelData.
        GameObject gcObject = GameObject.Find("gameController");
        this.gc = (gc)gcObject.GetComponent("gc");

        GameObject levelDataObject = GameObject.Find("levelData");
        this.levelDataScript = (levelData)levelDataObject.GetComponent("levelData");

        // Sized 9 by 9 to match the 9 transporter slots BuildLevel can assign.
        transporterArrowQuad = new int[9, 9];

        // All flags start false, so no color group is enabled or recolored until AddColorIndicator
        // marks it during a build.
        activateColorIndicator = new bool[9];
        for (int i = 0; i < 9; i++)
        {
            activateColorIndicator[i] = false;
        }
    }

    /// <summary>
    /// Empty; the level is built only through the BuildLevel coroutine.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// Coroutine that rebuilds the scene from levelData.tileData. Layer 0 of a cell is its code:
    /// values below 100 in magnitude are a plain tile type, larger ones carry an extra object in
    /// the hundreds (5 player, 6 robot, 11 coin) over the tile type in the last two digits. Layer 1
    /// holds a color, layer 2 a part or index, layer 3 a direction or on/off state, and layer 4 a
    /// crate placed on top. It yields once, after enabling indicator groups.
    /// </summary>
    public virtual IEnumerator BuildLevel()
    {
        GameObject tempObject = null;
        GameObject tempObject2 = null;
        colorIndicator colorIndicatorScript = null;

        // Bounds start inverted so the first occupied cell lowers each minimum and raises each
        // maximum; a grid with no occupied cell keeps minX 23, maxX 0, minY 9 and maxY 0.
        maxX = 0;
        minX = 23;
        maxY = 0;
        minY = 9;

        // Reset here because the tile branches below increment these counters as they place crate
        // cages, coins and robots, and the final text reads cratesToLock minus cratesLocked.
        gc.cratesLocked = 0;
        gc.cratesToLock = 0;
        gc.coins = 0;
        gc.coinsCollected = 0;
        gc.totalRobots = 0;

        // The level name saved in PlayerPrefs decides which tutorial overlay, if any, is spawned
        // before the grid is built.
        string lvlName = PlayerPrefs.GetString("currentLevel");

        // The first level gets the in-game tutorial, parented to the HUD camera at a fixed local
        // offset and sent level 1 through SetLevel.
        if (lvlName == "b01l01")
        {
            inGameTutorialMenuObject = (GameObject)MonoBehaviour.Instantiate(this.inGameTutorialMenuPrefab, new Vector3(0, 0, 0), Quaternion.identity);
            inGameTutorialMenuObject.transform.parent = this.HUDcamera.transform;
            inGameTutorialMenuObject.transform.localPosition = new Vector3(-0.127f, 0.04f, 1);
            inGameTutorialMenuObject.SendMessage("SetLevel", 1);
        }
        else if (lvlName == "b01l02" || lvlName == "b01l04" || lvlName == "b01l08" || lvlName == "b01l10" || lvlName == "b01l13" || lvlName == "b01l16" || lvlName == "b01l42" || lvlName == "b01l44" || lvlName == "b01l46" || lvlName == "b01l48" || lvlName == "b01l50" || lvlName == "b01l53" || lvlName == "b01l57" || lvlName == "b01l62" || lvlName == "b01l66" || lvlName == "b01l72" || lvlName == "b01l78" || lvlName == "b01l83")
        {
            // Listed tutorial levels show the tutorial menu unless playSolution is 1; a missing
            // key reads as 0, so the menu shows by default.
            if (PlayerPrefs.GetInt("playSolution", 0) != 1)
            {
                // Activates the dark overlay and animates it from alpha 0 to its current color
                // over 0.3 seconds.
                this.blackTransparent.active = true;
                iTween.ColorFrom(this.blackTransparent, iTween.Hash("a", 0, "time", 0.3f));

                tutorialMenuObject = (GameObject)MonoBehaviour.Instantiate(this.tutorialMenuPrefab, new Vector3(0, 0, 0), Quaternion.identity);
                tutorialMenuObject.transform.parent = this.HUDcamera.transform;
                tutorialMenuObject.transform.localPosition = new Vector3(0, 0, 0.85f);
                // The menu is sent the current level name through ShowTutorialMenu.
                tutorialMenuObject.SendMessage("ShowTutorialMenu", PlayerPrefs.GetString("currentLevel"));
            }
        }

        // First pass, column by column: find the player start. A code of exactly 5 is a bare
        // player start, and a code from 500 to 599 is a player standing on the tile type in its
        // last two digits.
        int xData = 0;
        int yData;
        while (xData < gc.totalX)
        {
            int yData1 = 0;
            while (yData1 < gc.totalY)
            {
                // For an exact 5 the second pass copies 5 into gc.tileData and has no branch for
                // type 5, so this pass also builds the floor, touch block and edges under the
                // player.
                if (levelData.tileData[xData, yData1, 0] == 5)
                {
                    if (xData < minX)
                        minX = xData;
                    if (xData > maxX)
                        maxX = xData;
                    // The player column also widens the X bounds; the player is spawned at the
                    // cell's world position and renamed player.
                    tempObject = (GameObject)MonoBehaviour.Instantiate(this.playerObject, new Vector3(xData * 4, yData1 * 7, 0), this.transform.rotation);
                    tempObject.name = "player";
                    // gc.playerID keeps the instance ID of the spawned player, and the static
                    // playerX and playerY keep its grid cell.
                    gc.playerID = tempObject.GetInstanceID();
                    this.playerControllerScript = (playerController)tempObject.GetComponent("playerController");
                    // Player control starts off and is switched on later through ActivatePlayer.
                    this.playerControllerScript.enabled = false;
                    playerController.playerX = xData;
                    playerController.playerY = yData1;

                    tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData1 * 7, 0), this.transform.rotation);
                    tempObject.transform.parent = this.floorGroup.transform;
                    AddTouchBlock(xData * 4, yData1 * 7, tempObject);
                    AddEdges(xData, yData1);

                    // The camera target spawns on the player cell, then the main camera and its
                    // children receive StartTrackingPlayer.
                    tempObject = (GameObject)MonoBehaviour.Instantiate(this.cameraTarget, new Vector3(xData * 4, yData1 * 7, 0), this.transform.rotation);
                    tempObject.name = "cameraTarget";
                    Camera.main.BroadcastMessage("StartTrackingPlayer");
                    // This break leaves only the row scan of the current column; the remaining
                    // columns are still scanned.
                    break;
                }
                else if (Mathf.Floor(levelData.tileData[xData, yData1, 0] / 100) == 5)
                {
                    if (xData < minX)
                        minX = xData;
                    if (xData > maxX)
                        maxX = xData;
                    tempObject = (GameObject)MonoBehaviour.Instantiate(this.playerObject, new Vector3(xData * 4, yData1 * 7, 0), this.transform.rotation);
                    tempObject.name = "player";
                    gc.playerID = tempObject.GetInstanceID();
                    this.playerControllerScript = (playerController)tempObject.GetComponent("playerController");
                    this.playerControllerScript.enabled = false;
                    playerController.playerX = xData;
                    playerController.playerY = yData1;
                    tempObject = (GameObject)MonoBehaviour.Instantiate(this.cameraTarget, new Vector3(xData * 4, yData1 * 7, 0), this.transform.rotation);
                    tempObject.name = "cameraTarget";
                    Camera.main.BroadcastMessage("StartTrackingPlayer");
                    break;
                }

                yData1 = yData1 + 1;
            }
            xData = xData + 1;
        }
        // Second pass over the whole grid: decode and build each nonzero cell, then widen the
        // bounds.
        xData = 0;
        while (xData < gc.totalX)
        {
            yData = 0;
            while (yData < gc.totalY)
            {
                // Cells with code 0 are skipped entirely, so gc.tileData is not written for them
                // and any object gc.tileObject holds there is left in place.
                if (levelData.tileData[xData, yData, 0] != 0)
                {
                    // Codes below 100 in magnitude are copied as the tile type, sign included.
                    if (Mathf.Abs(levelData.tileData[xData, yData, 0]) < 100)
                        gc.tileData[xData, yData, 0] = levelData.tileData[xData, yData, 0];
                    else
                    {
                        // Splits an encoded code into the extra object and the base tile type;
                        // integer division runs before Abs, so the sign is dropped. Example: 611
                        // gives addObject 6 and base type 11; -611 also gives 6 and 11.
                        int addObject = (int)Mathf.Floor(Mathf.Abs(levelData.tileData[xData, yData, 0] / 100));
                        gc.tileData[xData, yData, 0] = Mathf.Abs(levelData.tileData[xData, yData, 0]) - Mathf.Abs(addObject * 100);
                        // Debug output for column 0 only, logging the decoded extra object and
                        // base type.
                        if (xData == 0)
                        {
                            if (Mathf.Abs(levelData.tileData[xData, yData, 0]) != 0)
                            {
                                MonoBehaviour.print("y:" + yData + " addObject:" + Mathf.Floor(Mathf.Abs(levelData.tileData[xData, yData, 0] / 100)));
                                MonoBehaviour.print("tileData:" + Mathf.Abs(levelData.tileData[xData, yData, 0]) + " - " + Mathf.Abs(addObject * 100) + " = " + gc.tileData[xData, yData, 0]);
                            }
                        }

                        // Extra object 6 is a robot standing over the base tile, parented under
                        // gc.robotGroup.
                        if (Mathf.Abs(addObject) == 6)
                        {
                            robotController tempRobotScript = null;
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.robotObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.transform.parent = this.gc.robotGroup.transform;
                            tempObject.name = "robot";
                            tempRobotScript = (robotController)tempObject.GetComponent("robotController");
                            // Direction comes from the signed hundreds: 611 gives 6 / 6 = 1 and
                            // faces y 270, while -611 gives -6 / 6 = -1 and faces y 90.
                            tempRobotScript.directionHoriz = (int)(Mathf.Floor(levelData.tileData[xData, yData, 0] / 100) / 6);
                            if (tempRobotScript.directionHoriz == 1)
                            {
                                tempObject.transform.eulerAngles = new Vector3(tempObject.transform.eulerAngles.x, 270, tempObject.transform.eulerAngles.z);
                            }
                            if (tempRobotScript.directionHoriz == -1)
                            {
                                tempObject.transform.eulerAngles = new Vector3(tempObject.transform.eulerAngles.x, 90, tempObject.transform.eulerAngles.z);
                            }
                            // Every robot placed, from this branch, type 6 or type 19, is counted
                            // in gc.totalRobots.
                            ++gc.totalRobots;

                        }
                        // Extra object 11 adds a coin over the base tile and counts it in
                        // gc.coins.
                        if (addObject == 11)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.coinObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "coin";
                            ++gc.coins;
                        }
                    }
                    // Layers 1 to 4 are copied unchanged; only layer 0 is decoded.
                    gc.tileData[xData, yData, 1] = levelData.tileData[xData, yData, 1];
                    gc.tileData[xData, yData, 2] = levelData.tileData[xData, yData, 2];
                    gc.tileData[xData, yData, 3] = levelData.tileData[xData, yData, 3];
                    gc.tileData[xData, yData, 4] = levelData.tileData[xData, yData, 4];

                    // Destroys whatever object gc.tileObject holds for this cell before the
                    // branches below may register a new one.
                    UnityEngine.Object.Destroy(gc.tileObject[xData, yData]);

                    // Dispatch on the decoded base type; a type with no branch here, such as 0
                    // from a code of 600, or 5, places nothing more but still gets the
                    // crate-on-top check and the bounds update below.
                    int tileType = gc.tileData[xData, yData, 0];
                    // Type 1: a plain floor, with edges on sides that face an empty or meteor
                    // cell.
                    if (tileType == 1)
                    {
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 2)
                    {
                        // Ladder part from layer 2: parts 1 and 0 stand over a ladder gap and add
                        // a gap beam, parts -1 and 2 stand on a ladder floor.
                        int ladderPart = levelData.tileData[xData, yData, 2];
                        if (ladderPart == 1)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderHalfObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladderHalf";
                            tempObject.transform.parent = this.floorGroup.transform;

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderGapObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladderGap";
                            tempObject.transform.parent = this.floorGroup.transform;

                            // The gap piece, not the ladder piece, is the object passed to
                            // AddTouchBlock.
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";
                        }
                        else if (ladderPart == 0)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderMidwayObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladderMidway";
                            tempObject.transform.parent = this.floorGroup.transform;

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderGapObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladderGap";
                            tempObject.transform.parent = this.floorGroup.transform;

                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";
                        }
                        else if (ladderPart == -1)
                        {
                            // Part -1 pairs the full ladder with a ladder floor and adds no gap
                            // beam.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladder";
                            tempObject.transform.parent = this.floorGroup.transform;

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorLadderObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorLadder";
                            tempObject.transform.parent = this.floorGroup.transform;

                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                        }
                        else if (ladderPart == 2)
                        {
                            // Part 2 uses the half ladder over a ladder floor.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.ladderHalfObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "ladderHalf";
                            tempObject.transform.parent = this.floorGroup.transform;
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorLadderObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorLadder";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            // Part 2 is rewritten as type 1 in gc.tileData, so game logic reading
                            // gc.tileData sees this cell as plain floor.
                            gc.tileData[xData, yData, 0] = 1;
                        }
                        // Edges are added for every ladder part, including the gap parts.
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 3)
                    {
                        // Tube part from layer 2, with the same values as ladders: 1 top over a
                        // gap, 0 middle over a gap, -1 bottom on a floor, 2 a base on a floor.
                        int tubePart = levelData.tileData[xData, yData, 2];
                        tubeBeam tempTubeScript = null;
                        if (tubePart == 1)
                        {
                            // Debug output for tube tops in column 0, logging the raw and decoded
                            // codes.
                            if (xData == 0)
                                MonoBehaviour.print("TOP x:" + xData + "y:" + yData + " levelData:" + levelData.tileData[xData, yData, 0] + " tileData:" + gc.tileData[xData, yData, 0]);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeGapTopObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeGapTop";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";

                            // The upper base piece uses identity rotation rather than this
                            // object's rotation.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseUpperObject, new Vector3(xData * 4, yData * 7, 0), Quaternion.identity);
                            tempObject.name = "tubeBaseUpper";
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeUpperObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeTop";
                        }
                        else if (tubePart == 0)
                        {
                            if (xData == 0)
                                MonoBehaviour.print("MIDDLE x:" + xData + "y:" + yData + " levelData:" + levelData.tileData[xData, yData, 0] + " tileData:" + gc.tileData[xData, yData, 0]);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeGapObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeGap";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";

                            // The middle part reuses the upper tube prefab under the name
                            // tubeMidway.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeUpperObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeMidway";
                        }
                        else if (tubePart == -1)
                        {
                            // The bottom part sits on a tube base and a tube floor before its body
                            // is chosen.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTubeObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorTube";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);

                            // Counts the tube run upward from this bottom cell: each cell whose
                            // decoded base type is 3 extends it, and the scan stops at the first
                            // other cell or at row 9. Example: bottom at y 2, type 3 at y 3 and 4,
                            // floor at y 5 gives length 3 and tube3Seg.
                            int checkSegment = yData;
                            while (checkSegment < 9)
                            {
                                // Same decoding as in the split above, applied to the raw code, so
                                // an encoded cell such as 603 still counts as tube.
                                if (Mathf.Abs(levelData.tileData[xData, checkSegment, 0]) - Mathf.Abs((int)Mathf.Floor(Mathf.Abs(levelData.tileData[xData, checkSegment, 0] / 100)) * 100) != 3)
                                {
                                    break;
                                }
                                checkSegment = checkSegment + 1;
                            }
                            int theLength = checkSegment - yData;
                            if (theLength == 2)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube2Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 3)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube3Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 4)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube4Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 5)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube5Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 6)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube6Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 7)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube7Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 8)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube8Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 9)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.tube9Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            // The tube body is registered for this cell, sent its direction from
                            // layer 3, and given a color indicator when layer 1 is 0 or more.
                            tempObject.name = "tubeBottom";
                            gc.tileObject[xData, yData] = tempObject;
                            tempObject.SendMessage("SetDirection", levelData.tileData[xData, yData, 3]);
                            if (gc.tileData[xData, yData, 1] > -1)
                                AddColorIndicator(xData, yData, true);
                        }
                        else if (tubePart == 2)
                        {
                            // Part 2 builds a base, a tube floor, and a lower tube piece with its
                            // collider removed, parented under tubeBaseGroup, then an upper base.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTubeObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorTube";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeLowerObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeBottom";
                            UnityEngine.Object.Destroy(tempObject.collider);
                            tempObject.transform.parent = this.tubeBaseGroup.transform;

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseUpperObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            // The cell is then marked empty in gc.tileData and the source level
                            // data gets -1 in its color layer; gc.tileData layer 1 was already
                            // copied above and keeps the old color.
                            gc.tileData[xData, yData, 0] = 0;
                            levelData.tileData[xData, yData, 1] = -1;
                        }
                        // Edges are added for every tube part, including the gap parts.
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 4)
                    {
                        // Crate tubes mirror the tube parts with crate prefabs; the top and middle
                        // bodies are registered for the cell and sent ReverseDirection with no
                        // argument.
                        int crateTubePart = levelData.tileData[xData, yData, 2];
                        if (crateTubePart == 1)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeGapTopObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeGapTop";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseUpperObject, new Vector3(xData * 4, yData * 7, 0), Quaternion.identity);
                            tempObject.name = "tubeBaseUpper";
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateTubeTop, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeTop";
                            gc.tileObject[xData, yData] = tempObject;
                            tempObject.SendMessage("ReverseDirection");
                        }
                        else if (crateTubePart == 0)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeGapObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeGap";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.gapBeamObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "gapBeam";

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateTubeMiddle, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tube";
                            gc.tileObject[xData, yData] = tempObject;
                            tempObject.SendMessage("ReverseDirection");
                        }
                        else if (crateTubePart == -1)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTubeObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorTube";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);
                            // Unlike the tube bottom, the color indicator is added before the run
                            // is counted, and the crate body keeps its prefab name.
                            if (gc.tileData[xData, yData, 1] > -1)
                                AddColorIndicator(xData, yData, true);
                            // Counts the run of decoded type 4 cells upward, exactly as for tubes,
                            // to choose crates2Seg to crates9Seg.
                            int checkSegment = yData;
                            while (checkSegment < 9)
                            {
                                if (Mathf.Abs(levelData.tileData[xData, checkSegment, 0]) - Mathf.Abs((int)Mathf.Floor(Mathf.Abs(levelData.tileData[xData, checkSegment, 0] / 100)) * 100) != 4)
                                    break;
                                checkSegment = checkSegment + 1;
                            }
                            int theLength = checkSegment - yData;
                            if (theLength == 2)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates2Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 3)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates3Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 4)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates4Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 5)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates5Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 6)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates6Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 7)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates7Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 8)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates8Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            else if (theLength == 9)
                                tempObject = (GameObject)MonoBehaviour.Instantiate(this.crates9Seg, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            // The crate body is registered for the cell and sent its direction
                            // from layer 3.
                            gc.tileObject[xData, yData] = tempObject;
                            tempObject.SendMessage("SetDirection", levelData.tileData[xData, yData, 3]);
                        }
                        else if (crateTubePart == 2)
                        {
                            // Part 2 adds both base pieces, a tube floor and the crate tube
                            // bottom, then marks the cell empty and clears the source color layer
                            // as the tube base does.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseUpperObject, new Vector3(xData * 4, yData * 7, 0), Quaternion.identity);
                            tempObject.name = "tubeBaseUpper";
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.tubeBaseObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTubeObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "floorTube";
                            tempObject.transform.parent = this.floorGroup.transform;
                            AddTouchBlock(xData * 4, yData * 7, tempObject);

                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateTubeBottom, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "tubeBottom";
                            gc.tileData[xData, yData, 0] = 0;
                            levelData.tileData[xData, yData, 1] = -1;
                        }
                        // Edges are added for every crate-tube part.
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 6)
                    {
                        // Type 6: a robot on a floor, facing by layer 3; 1 turns it to y 270, -1
                        // to y 90, and other values keep the prefab rotation.
                        robotController tempRobotScript = null;
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.robotObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.transform.parent = this.gc.robotGroup.transform;
                        tempObject.name = "robot";
                        tempRobotScript = (robotController)tempObject.GetComponent("robotController");
                        tempRobotScript.directionHoriz = levelData.tileData[xData, yData, 3];
                        if (tempRobotScript.directionHoriz == 1)
                            tempObject.transform.eulerAngles = new Vector3(tempObject.transform.eulerAngles.x, 270, tempObject.transform.eulerAngles.z);
                        if (tempRobotScript.directionHoriz == -1)
                            tempObject.transform.eulerAngles = new Vector3(tempObject.transform.eulerAngles.x, 90, tempObject.transform.eulerAngles.z);
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                        ++gc.totalRobots;
                    }
                    else if (tileType == 7)
                    {
                        // Type 7: a computer registered for the cell, whose group and screen color
                        // come from layer 1 and which stores its own grid position.
                        computer tempComputerScript = null;
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.computerObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "computer";
                        gc.tileObject[xData, yData] = tempObject;
                        tempComputerScript = (computer)tempObject.GetComponent("computer");
                        tempComputerScript.group = levelData.tileData[xData, yData, 1];
                        tempComputerScript.UpdateScreenColor(levelData.tileData[xData, yData, 1]);
                        // oneUse is cleared first so only layer 3 equal to 1 sets it.
                        tempComputerScript.oneUse = false;
                        tempComputerScript.xPos = xData;
                        tempComputerScript.yPos = yData;
                        // Layer 2 above 0 shows the stopwatch; 0 or below hides it.
                        if (levelData.tileData[xData, yData, 2] > 0)
                            tempComputerScript.stopwatchObject.active = true;
                        else
                            tempComputerScript.stopwatchObject.active = false;
                        // Layer 3 equal to 1 makes a one-use computer and plays its shake
                        // animation; any other value hides the smoke instead.
                        if (levelData.tileData[xData, yData, 3] == 1)
                        {
                            tempComputerScript.oneUse = true;
                            tempObject.BroadcastMessage("PlayShakeAnim");
                        }
                        else
                            tempComputerScript.HideSmoke();
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 8)
                    {
                        // Type 8: a crate colored by layer 1 and renamed crateGroup, placed on a
                        // floor; it is not registered in gc.tileObject.
                        crate tempCrateScript = null;
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.BroadcastMessage("UpdateColor", levelData.tileData[xData, yData, 1]);
                        tempObject.name = "crateGroup";
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 9)
                    {
                        // Type 9: a crate cage; each one raises the number of crates to lock shown
                        // in the text at the end of the build.
                        ++gc.cratesToLock;
                        tubeBeam tempObjectScript = null;
                        crateArms tempCrateCageScript = null;
                        gc.tileData[xData, yData, 1] = levelData.tileData[xData, yData, 1];
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateCageObject, new Vector3(4 * xData, 7 * yData, 0), Quaternion.identity);
                        // The cage name ends with its color index, for example crateCage2 for
                        // color 2, and the cage is colored the same way and registered for the
                        // cell.
                        tempObject.name = "crateCage" + levelData.tileData[xData, yData, 1];
                        tempCrateCageScript = (crateArms)tempObject.GetComponent("crateArms");
                        tempCrateCageScript.UpdateColor(levelData.tileData[xData, yData, 1]);
                        gc.tileObject[xData, yData] = tempObject;
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 10)
                    {
                        // Type 10: a wall over a floor. From this type on, every floor built under
                        // an object has its collider destroyed, while floors for types 1, 6, 7, 8
                        // and 9 and the ladder and tube floors keep theirs.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.wallObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "wall";
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 11)
                    {
                        // Type 11: a coin on a collider-free floor, counted in gc.coins like
                        // encoded coins.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.coinObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "coin";

                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        ++gc.coins;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 12)
                    {
                        // Type 12: a hiding object on a collider-free floor.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.hidingObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "hiding";

                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 13)
                    {
                        // Type 13: a trigger that flickers when layer 3 is 1 and stops flickering
                        // otherwise, on a trigger floor.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.triggerObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "trigger";
                        if (gc.tileData[xData, yData, 3] == 1)
                            tempObject.SendMessage("TurnOnFlicker");
                        else
                            tempObject.SendMessage("TurnOffFlicker");

                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTriggerObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floorTrigger";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        // Layer 1 of -1 means no color, so only 0 or more adds an indicator; the
                        // same check guards every AddColorIndicator call.
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 14)
                    {
                        // Type 14: a zapper registered for the cell; layer 3 of 1 starts it with
                        // InitialTurnOn and anything else sends TurnOff.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.zapperObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "zapper";

                        gc.tileObject[xData, yData] = tempObject;
                        if (gc.tileData[xData, yData, 3] == 1)
                            tempObject.SendMessage("InitialTurnOn");
                        else
                            tempObject.SendMessage("TurnOff");
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 15)
                    {
                        // Type 15: a door registered for the cell, closed when layer 3 is 1; other
                        // values send no message.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.doorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "door";

                        gc.tileObject[xData, yData] = tempObject;
                        if (gc.tileData[xData, yData, 3] == 1)
                            tempObject.SendMessage("CloseDoor");
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorDoorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floorDoor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 16)
                    {
                        // Type 16: a crusher whose collider is removed unless layer 3 is 1,
                        // registered for the cell and turned to y 180.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.crusherObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "crusher";
                        if (gc.tileData[xData, yData, 3] != 1)
                            tempObject.SendMessage("RemoveCollider");
                        gc.tileObject[xData, yData] = tempObject;
                        tempObject.transform.eulerAngles = new Vector3(tempObject.transform.eulerAngles.x, 180, tempObject.transform.eulerAngles.z);
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorCrusherObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floorCrusher";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 17)
                    {
                        // Type 17: a meteor raised 2.5 units above the cell and sent its direction
                        // from layer 3. No floor or edges are built, and AddEdges treats a meteor
                        // neighbor like an empty cell.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.meteorObject, new Vector3(xData * 4, 2.5f + yData * 7, 0), this.transform.rotation);
                        tempObject.name = "meteor";

                        gc.tileObject[xData, yData] = tempObject;
                        gc.tileObject[xData, yData].SendMessage("ChangeDirection", gc.tileData[xData, yData, 3]);
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                    }
                    else if (tileType == 18)
                    {
                        // Type 18: a treadmill registered for the cell and sent ReverseDirection
                        // with the layer 3 value, on a treadmill floor.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.treadmillObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "treadmill";

                        gc.tileObject[xData, yData] = tempObject;
                        gc.tileObject[xData, yData].SendMessage("ReverseDirection", gc.tileData[xData, yData, 3]);
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorTreadmillObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floorTreadmill";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 19)
                    {
                        // Type 19: a robot with horizontal direction 0, put in a cradle; the
                        // cradle is registered for the cell and handed the robot through
                        // AttachRobot.
                        robotController tempRobotScript = null;
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.robotObject, new Vector3(4 * xData, 7 * yData, 0), Quaternion.identity);
                        tempObject.transform.parent = this.gc.robotGroup.transform;
                        tempObject.name = "robot";
                        tempRobotScript = (robotController)tempObject.GetComponent("robotController");
                        tempRobotScript.directionHoriz = 0;
                        tempObject.SendMessage("PutInCradle");
                        tempObject2 = (GameObject)MonoBehaviour.Instantiate(this.cradleObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject2.name = "cradle";
                        gc.tileObject[xData, yData] = tempObject2;
                        gc.tileObject[xData, yData].SendMessage("AttachRobot", tempObject);
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        ++gc.totalRobots;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        if (gc.tileData[xData, yData, 1] > -1)
                            AddColorIndicator(xData, yData, true);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 20)
                    {
                        // Type 20: a transporter. The first 9 found in column-then-row order get
                        // slots 0 to 8 in gc.transporterList, with the slot number written to
                        // layer 2 of gc.tileData; later ones are built and registered for the cell
                        // but get no slot.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.transporterObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "transporter";
                        if (gc.totalTransporters < 9)
                        {
                            gc.transporterList[gc.totalTransporters] = tempObject;
                            gc.tileData[xData, yData, 2] = gc.totalTransporters;
                            gc.totalTransporters = gc.totalTransporters + 1;
                        }
                        gc.tileObject[xData, yData] = tempObject;
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    else if (tileType == 21 || tileType == 22 || tileType == 23 || tileType == 24 || tileType == 25 || tileType == 26 || tileType == 27)
                    {
                        // Types 21 to 27 are power-ups; SelectScreen receives the type minus 21,
                        // so 21 gives 0 and 27 gives 6.
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.powerUpObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "powerUp";
                        tempObject.SendMessage("SelectScreen", gc.tileData[xData, yData, 0] - 21);
                        gc.tileObject[xData, yData] = tempObject;
                        int powerUpType = gc.tileData[xData, yData, 0];
                        // Type 22 adds a hidden hammer and 25 a hidden magnet, both turned to x
                        // 90; each is parented under the power-up.
                        if (powerUpType == 22)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.hammerObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.transform.eulerAngles = new Vector3(90, 0, 0);
                            tempObject.name = "hammer";
                            tempObject.transform.parent = gc.tileObject[xData, yData].transform;
                            tempObject.SendMessage("HideHammer");
                        }
                        else if (powerUpType == 25)
                        {
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.magnetObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.transform.eulerAngles = new Vector3(90, 0, 0);
                            tempObject.name = "magnet";
                            tempObject.transform.parent = gc.tileObject[xData, yData].transform;
                            tempObject.SendMessage("HideMagnet");
                        }
                        else if (powerUpType == 26)
                        {
                            // Type 26 adds a decoy under the power-up and also hands it to the
                            // power-up through GetDecoy.
                            tempObject = (GameObject)MonoBehaviour.Instantiate(this.decoyObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                            tempObject.name = "decoy";
                            tempObject.transform.parent = gc.tileObject[xData, yData].transform;
                            gc.tileObject[xData, yData].SendMessage("GetDecoy", tempObject);
                        }
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.floorObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.name = "floor";
                        UnityEngine.Object.Destroy(tempObject.collider);
                        tempObject.transform.parent = this.floorGroup.transform;
                        AddTouchBlock(xData * 4, yData * 7, tempObject);
                        AddEdges(xData, yData);
                    }
                    // Layer 4 from 10 to 19 puts a crate on top of the cell, colored by the last
                    // digit: 13 gives a crate of color 3. Values below 10 or from 20 up place no
                    // crate.
                    if (Mathf.Floor(gc.tileData[xData, yData, 4] / 10) == 1)
                    {
                        tempObject = (GameObject)MonoBehaviour.Instantiate(this.crateObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
                        tempObject.BroadcastMessage("UpdateColor", gc.tileData[xData, yData, 4] - 10);
                        tempObject.name = "crateGroup";
                    }
                }
                // Bounds use the raw code, so any nonzero cell counts, including encoded and
                // negative codes; both blocks test the same condition.
                if (Mathf.Abs(levelData.tileData[xData, yData, 0]) > 0)
                {
                    if (yData < minY)
                        minY = yData;
                    if (yData > maxY)
                        maxY = yData;
                }
                if (Mathf.Abs(levelData.tileData[xData, yData, 0]) > 0)
                {
                    if (xData < minX)
                        minX = xData;
                    if (xData > maxX)
                        maxX = xData;
                }

                yData = yData + 1;
            }
            xData = xData + 1;
        }

        // After the grid pass, enable CombineChildren only on color groups that received at least
        // one indicator.
        CombineChildren combineChildrenScript = null;
        if (activateColorIndicator[0])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectRed.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[1])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectGreen.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[2])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectBlue.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[3])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectYellow.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[4])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectPurple.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[5])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectLtBlue.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[6])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectWhite.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[7])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectGrey.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }
        if (activateColorIndicator[8])
        {
            combineChildrenScript = (CombineChildren)colorIndicatorGroupObjectOrange.GetComponent("CombineChildren");
            combineChildrenScript.enabled = true;
        }

        // Waits one frame so the CombineChildren components enabled above get to run before
        // UpdateColor is broadcast to their groups.
        yield return null;

        // Each used group and all its children receive UpdateColor with that group's color index.
        if (activateColorIndicator[0])
            colorIndicatorGroupObjectRed.BroadcastMessage("UpdateColor", 0);
        if (activateColorIndicator[1])
            colorIndicatorGroupObjectGreen.BroadcastMessage("UpdateColor", 1);
        if (activateColorIndicator[2])
            colorIndicatorGroupObjectBlue.BroadcastMessage("UpdateColor", 2);
        if (activateColorIndicator[3])
            colorIndicatorGroupObjectYellow.BroadcastMessage("UpdateColor", 3);
        if (activateColorIndicator[4])
            colorIndicatorGroupObjectPurple.BroadcastMessage("UpdateColor", 4);
        if (activateColorIndicator[5])
            colorIndicatorGroupObjectLtBlue.BroadcastMessage("UpdateColor", 5);
        if (activateColorIndicator[6])
            colorIndicatorGroupObjectWhite.BroadcastMessage("UpdateColor", 6);
        if (activateColorIndicator[7])
            colorIndicatorGroupObjectGrey.BroadcastMessage("UpdateColor", 7);
        if (activateColorIndicator[8])
            colorIndicatorGroupObjectOrange.BroadcastMessage("UpdateColor", 8);
        // With more than 2 slotted transporters, entry [i, j] gets the direction from transporter
        // i to j: 1 up, 2 up-right, 3 right, 4 down-right, 5 down, 6 down-left, 7 left, 8 up-left,
        // and 0 for itself. Example: i at world (8, 14), j at (16, 0) is right and below, so 4.
        if (gc.totalTransporters > 2)
        {
            int i = 0;
            while (i < gc.totalTransporters)
            {
                // Positions are world units truncated to int, which are whole multiples of 4 and 7
                // for grid-placed objects.
                int thisTranspX = (int)gc.transporterList[i].transform.position.x;
                int thisTranspY = (int)gc.transporterList[i].transform.position.y;
                for (int iCheck = 0; iCheck < gc.totalTransporters; ++iCheck)
                {
                    if (i == iCheck)
                        transporterArrowQuad[i, iCheck] = 0;
                    else
                    {
                        int checkTranspX = (int)gc.transporterList[iCheck].transform.position.x;
                        int checkTranspY = (int)gc.transporterList[iCheck].transform.position.y;
                        if (checkTranspX < thisTranspX)
                        {
                            if (checkTranspY < thisTranspY)
                                transporterArrowQuad[i, iCheck] = 6;
                            else if (checkTranspY > thisTranspY)
                                transporterArrowQuad[i, iCheck] = 8;
                            else
                                transporterArrowQuad[i, iCheck] = 7;
                        }
                        else if (checkTranspX > thisTranspX)
                        {
                            if (checkTranspY < thisTranspY)
                                transporterArrowQuad[i, iCheck] = 4;
                            else if (checkTranspY > thisTranspY)
                                transporterArrowQuad[i, iCheck] = 2;
                            else
                                transporterArrowQuad[i, iCheck] = 3;
                        }
                        else if (checkTranspY < thisTranspY)
                            transporterArrowQuad[i, iCheck] = 5;
                        else
                            transporterArrowQuad[i, iCheck] = 1;
                    }
                }
                ++i;
            }
        }
        // Fits the camera to the occupied columns and rows found in both passes.
        this.cameraScript.PositionCamera(minX, maxX, minY, maxY);
        // cratesLocked was reset to 0 at the start, so right after a build this shows the number
        // of crate cages, for example 3 TO GO.
        int cratesRemaining = gc.cratesToLock - gc.cratesLocked;
        this.gc.lockedText.Text = string.Empty + cratesRemaining + " TO GO";
        // Four alien fighters are spawned at the earth object's position and parented to it.
        tempObject = (GameObject)MonoBehaviour.Instantiate(this.alienFighter, this.earth.transform.position, this.transform.rotation);
        tempObject.transform.parent = this.earth.transform;
        tempObject = (GameObject)MonoBehaviour.Instantiate(this.alienFighter, this.earth.transform.position, this.transform.rotation);
        tempObject.transform.parent = this.earth.transform;
        tempObject = (GameObject)MonoBehaviour.Instantiate(this.alienFighter, this.earth.transform.position, this.transform.rotation);
        tempObject.transform.parent = this.earth.transform;
        tempObject = (GameObject)MonoBehaviour.Instantiate(this.alienFighter, this.earth.transform.position, this.transform.rotation);
        tempObject.transform.parent = this.earth.transform;
    }

    /// <summary>
    /// Adds side edge pieces for grid cell (xData, yData) under floorGroup. A left edge goes in
    /// column 0 or when the left neighbor's raw code is 0 or 17 (meteor); a right edge goes when
    /// xData equals gc.totalX or the right neighbor's raw code is 0 or 17. Neighbors are read as
    /// raw level codes, so an encoded neighbor such as 611 counts as occupied and gets no edge
    /// between.
    /// </summary>
    public virtual void AddEdges(int xData, int yData)
    {
        GameObject edgeObject = null;
        if (xData == 0)
        {
            edgeObject = (GameObject)MonoBehaviour.Instantiate(this.edgeLeftObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
            edgeObject.name = "floorSideLeft";
            edgeObject.transform.parent = this.floorGroup.transform;
        }
        else if (levelData.tileData[xData - 1, yData, 0] == 0 || levelData.tileData[xData - 1, yData, 0] == 17)
        {
            edgeObject = (GameObject)MonoBehaviour.Instantiate(this.edgeLeftObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
            edgeObject.name = "floorSideLeft";
            edgeObject.transform.parent = this.floorGroup.transform;
        }
        if (xData == gc.totalX)
        {
            edgeObject = (GameObject)MonoBehaviour.Instantiate(this.edgeRightObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
            edgeObject.name = "floorSideRight";
            edgeObject.transform.parent = this.floorGroup.transform;
        }
        else if (levelData.tileData[xData + 1, yData, 0] == 0 || levelData.tileData[xData + 1, yData, 0] == 17)
        {
            edgeObject = (GameObject)MonoBehaviour.Instantiate(this.edgeRightObject, new Vector3(xData * 4, yData * 7, 0), this.transform.rotation);
            edgeObject.name = "floorSideRight";
            edgeObject.transform.parent = this.floorGroup.transform;
        }
    }

    /// <summary>
    /// Turns on player control using the controller BuildLevel stored, so it belongs after a build
    /// has placed the player.
    /// </summary>
    public virtual void ActivatePlayer()
    {
        this.playerControllerScript.enabled = true;
    }

    /// <summary>
    /// Its body is empty, so each call from BuildLevel has no effect here.
    /// </summary>
    public virtual void AddTouchBlock(int xPos, int yPos, GameObject theObject)
    {
    }

    /// <summary>
    /// Places a color indicator offset 0.3 up and -0.075 in z from the cell, parents it to the
    /// group for the color in gc.tileData layer 1 (0 red to 8 orange) and flags that group. A color
    /// outside 0 to 8 leaves the indicator at the scene root with no flag set.
    /// </summary>
    public virtual void AddColorIndicator(int x, int y, bool group)
    {
        GameObject colorIndObj = (GameObject)MonoBehaviour.Instantiate(this.colorIndicatorObject, new Vector3(x * 4, y * 7 + 0.3f, -0.075f), this.transform.rotation);
        int indicatorColor = gc.tileData[x, y, 1];
        if (indicatorColor == 0)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectRed.transform;
            activateColorIndicator[0] = true;
        }
        else if (indicatorColor == 1)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectGreen.transform;
            activateColorIndicator[1] = true;
        }
        else if (indicatorColor == 2)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectBlue.transform;
            activateColorIndicator[2] = true;
        }
        else if (indicatorColor == 3)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectYellow.transform;
            activateColorIndicator[3] = true;
        }
        else if (indicatorColor == 4)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectPurple.transform;
            activateColorIndicator[4] = true;
        }
        else if (indicatorColor == 5)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectLtBlue.transform;
            activateColorIndicator[5] = true;
        }
        else if (indicatorColor == 6)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectWhite.transform;
            activateColorIndicator[6] = true;
        }
        else if (indicatorColor == 7)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectGrey.transform;
            activateColorIndicator[7] = true;
        }
        else if (indicatorColor == 8)
        {
            colorIndObj.transform.parent = this.colorIndicatorGroupObjectOrange.transform;
            activateColorIndicator[8] = true;
        }
    }

    public virtual void Main()
    {
    }
}
