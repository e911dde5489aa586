/*
 * Runs the editor's piece picker. It is a panel of twelve slot objects spread over three pages,
 * and each slot shows one piece as an offset into its material's main texture and remembers that
 * piece's number. Awake builds the offset table and the slot array, then hides the panel. ShowMenu
 * brings the panel in and calls UpdateMenu, which fills the slots for the static currentPage.
 * editorTouchManager steps currentPage on the page buttons and calls TileSelected with a slot
 * index when a slot is tapped. TileSelected then passes that slot's piece number to
 * editorController, switches to add mode and sets the icon through UpdateTileIcon, which maps the
 * number back to the offset the menu used.
 */
using UnityEngine;

[System.Serializable]
public class editorSelectionMenu : MonoBehaviour {

    /// <summary>
    /// Receives the chosen piece in currentTile and the mode switch through ChangeEditorMode, both
    /// from TileSelected.
    /// </summary>
    public editorController ec;
    /// <summary>
    /// Shows the piece currently chosen; UpdateTileIcon only ever changes its texture offset.
    /// </summary>
    public GameObject editorTileIcon;

    /// <summary>
    /// Shown and hidden by named transitions: "Bring In Forward" in ShowMenu, "Dismiss Forward" in
    /// Awake and HideMenu.
    /// </summary>
    public UIPanel    thisMenu;

    /// <summary>
    /// UpdateMenu's switch handles pages 1 to 3 and compares totalPages only on page 1;
    /// totalMenuItems gives tilePosition one row per icon.
    /// </summary>
    private int       totalPages      = 3;
    private int       totalMenuItems  = 27;

    /// <summary>
    /// The index is the slot number that TileSelected receives. editorTouchManager parses it from
    /// the tapped object's name after its first ten characters, so each slot object's name must end
    /// in its own index.
    /// </summary>
    private GameObject[] selectTile;

    /// <summary>
    /// Copied into selectTile in Awake. All twelve must be assigned, since every page of UpdateMenu
    /// sets active on every slot.
    /// </summary>
    public  GameObject selectTile00;
    public  GameObject selectTile01;
    public  GameObject selectTile02;
    public  GameObject selectTile03;
    public  GameObject selectTile04;
    public  GameObject selectTile05;
    public  GameObject selectTile06;
    public  GameObject selectTile07;
    public  GameObject selectTile08;
    public  GameObject selectTile09;
    public  GameObject selectTile10;
    public  GameObject selectTile11;

    /// <summary>
    /// Piece number held by each slot for the page last drawn; UpdateMenu writes it and
    /// TileSelected reads it. On page 3, slots 3 to 11 keep the numbers of the page before, but
    /// those slots are hidden.
    /// </summary>
    public int[]        tileContent;

    /// <summary>
    /// One row per icon: column 0 is the horizontal and column 1 the vertical texture offset. Rows
    /// follow menu order, so page 1 slot i uses row i, page 2 row i + 11 and page 3 row i + 23.
    /// </summary>
    private float[,]      tilePosition;

    public GameObject     previousPageButton;
    public GameObject     nextPageButton;
    /// <summary>
    /// Static, so editorTouchManager changes it through the class name, adding 1 or -1 before
    /// calling UpdateMenu. It starts at 1 and is shared by every instance rather than kept per
    /// menu.
    /// </summary>
    [System.NonSerialized]
    public static int     currentPage = 1;

    /// <summary>
    /// Piece numbers written to tileContent and to editorController.currentTile. editorTouchManager
    /// reads the same codes from levelData.tileData modulo 100: 3 and 4 for poles and tubes, 7 for
    /// computers, 9 for cages, 13 to 19 for grouped devices, and 0 is the tile its delete mode
    /// places.
    /// </summary>
    private int unused          = 0;
    private int floor           = 1;
    private int ladder          = 2;
    private int pole            = 3;
    private int tube            = 4;
    private int player          = 5;
    private int robot           = 6;
    private int computer        = 7;
    private int crate           = 8;
    private int crateCage       = 9;
    private int wall            = 10;
    private int coin            = 11;
    private int hiding          = 12;
    private int trigger         = 13;
    private int zapper          = 14;
    private int door            = 15;
    private int crusher         = 16;
    private int meteor          = 17;
    private int treadmill       = 18;
    private int cradle          = 19;
    private int transporter     = 20;
    private int armCrate        = 21;
    private int hammer          = 22;
    private int scaredRobots    = 23;
    private int sleepingRobots  = 24;
    private int magnet          = 25;
    private int decoy           = 26;
    private int robotToCrate    = 27;

    /// <summary>
    /// Builds the arrays that ShowMenu, UpdateMenu, TileSelected and UpdateTileIcon all index into,
    /// and starts the panel dismissed so it only appears through ShowMenu.
    /// </summary>
    public void Awake() {
        thisMenu.StartTransition("Dismiss Forward");

        // Cells not assigned below keep the float default 0, so rows 0 to 6 sit at vertical offset
        // 0 and row 7 at horizontal offset 0.
        tilePosition            = new float[totalMenuItems, 2];

        // Rows 0 to 6 form the strip at vertical 0, stepping about 0.115 across. Row 2 starts at
        // 0, and rows 0 and 1 take the two right-hand places, 0.577 and 0.692.
        tilePosition[0,0]       = 0.577f;
        tilePosition[1,0]       = 0.692f;
        tilePosition[2,0]       = 0.0f;
        tilePosition[3,0]       = 0.115f;
        tilePosition[4,0]       = 0.230f;
        tilePosition[5,0]       = 0.345f;
        tilePosition[6,0]       = 0.462f;
        // Rows 7 to 13 form the strip at vertical 0.885, rows 14 to 20 the one at 0.768 and rows
        // 21 onward the one at 0.651, each stepping about 0.117 across; for example, row 15 is
        // (0.115, 0.768).
        tilePosition[7,1]       = 0.885f;
        tilePosition[8,0]       = 0.115f;
        tilePosition[8,1]       = 0.885f;
        tilePosition[9,0]       = 0.230f;
        tilePosition[9,1]       = 0.885f;
        tilePosition[10,0]      = 0.345f;
        tilePosition[10,1]      = 0.882f;
        tilePosition[11,0]      = 0.462f;
        tilePosition[11,1]      = 0.885f;
        tilePosition[12,0]      = 0.584f;
        tilePosition[12,1]      = 0.885f;
        tilePosition[13,0]      = 0.700f;
        tilePosition[13,1]      = 0.885f;
        tilePosition[14,0]      = -0.002f;
        tilePosition[14,1]      = 0.768f;
        tilePosition[15,0]      = 0.115f;
        tilePosition[15,1]      = 0.768f;
        tilePosition[16,0]      = 0.232f;
        tilePosition[16,1]      = 0.768f;
        tilePosition[17,0]      = 0.349f;
        tilePosition[17,1]      = 0.768f;
        tilePosition[18,0]      = 0.466f;
        tilePosition[18,1]      = 0.768f;
        tilePosition[19,0]      = 0.584f;
        tilePosition[19,1]      = 0.768f;
        tilePosition[20,0]      = 0.701f;
        tilePosition[20,1]      = 0.768f;
        tilePosition[21,0]      = -0.002f;
        tilePosition[21,1]      = 0.651f;
        tilePosition[22,0]      = 0.115f;
        tilePosition[22,1]      = 0.651f;
        tilePosition[23,0]      = 0.232f;
        tilePosition[23,1]      = 0.651f;
        tilePosition[24,0]      = 0.349f;
        tilePosition[24,1]      = 0.651f;
        tilePosition[25,0]      = 0.466f;
        tilePosition[25,1]      = 0.651f;
        tilePosition[26,0]      = 0.583f;
        tilePosition[26,1]      = 0.651f;

        // Twelve slots, matching the twelve inspector fields and the most any page shows.
        selectTile = new GameObject[12];

        selectTile[0]           = selectTile00;
        selectTile[1]           = selectTile01;
        selectTile[2]           = selectTile02;
        selectTile[3]           = selectTile03;
        selectTile[4]           = selectTile04;
        selectTile[5]           = selectTile05;
        selectTile[6]           = selectTile06;
        selectTile[7]           = selectTile07;
        selectTile[8]           = selectTile08;
        selectTile[09]          = selectTile09;
        selectTile[10]          = selectTile10;
        selectTile[11]          = selectTile11;


        // Sized like selectTile, so the same slot index is valid in both.
        tileContent             = new int[12];
    }

    // Use this for initialization
    public void Start() { }

    // Update is called once per frame
    public void Update() { }

    /// <summary>
    /// Called by editorTouchManager on the pick button after it sets selectionActive. currentPage
    /// is not reset here, so the menu reopens on the page last viewed.
    /// </summary>
    public void ShowMenu() {
        thisMenu.StartTransition("Bring In Forward");

        UpdateMenu();
    }

    /// <summary>
    /// Each case sets the page buttons, shows or hides every slot, then writes each visible slot's
    /// piece number and texture offset. renderer.material gives each slot its own material
    /// instance, so one slot's offset does not shift the others. A currentPage outside 1 to 3
    /// matches no case and leaves the panel as it was.
    /// </summary>
    public void UpdateMenu() {
        switch(currentPage) {
            case 1 :
                previousPageButton.active                = false;
                nextPageButton.active                    = true;
                // Hides the next button only when page 1 is also the last page; with totalPages at
                // 3 it stays shown.
                if (currentPage == totalPages)    nextPageButton.active     = false;

                selectTile[0].active                     = true;
                selectTile[1].active                     = true;
                selectTile[2].active                     = true;
                selectTile[3].active                     = true;
                selectTile[4].active                     = true;
                selectTile[5].active                     = true;
                selectTile[6].active                     = true;
                selectTile[7].active                     = true;
                selectTile[8].active                     = true;
                selectTile[9].active                     = true;
                selectTile[10].active                    = true;

                // Page 1 keeps slot i on row i. For example, slot 6 holds crate (8) and shows it
                // at row 6, (0.462, 0).
                tileContent[0]                                                              = player;
                selectTile[0].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[0,0], tilePosition[0,1]));

                tileContent[1]                                                              = robot;
                selectTile[1].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[1,0], tilePosition[1,1]));

                tileContent[2]                                                              = floor;
                selectTile[2].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[2,0], tilePosition[2,1]));

                tileContent[3]                                                              = ladder;
                selectTile[3].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[3,0], tilePosition[3,1]));

                tileContent[4]                                                              = pole;
                selectTile[4].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[4,0], tilePosition[4,1]));

                tileContent[5]                                                              = tube;
                selectTile[5].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[5,0], tilePosition[5,1]));

                tileContent[6]                                                              = crate;
                selectTile[6].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[6,0], tilePosition[6,1]));

                tileContent[7]                                                              = computer;
                selectTile[7].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[7,0], tilePosition[7,1]));

                tileContent[8]                                                              = crateCage;
                selectTile[8].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[8,0], tilePosition[8,1]));

                tileContent[9]                                                              = wall;
                selectTile[9].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[9,0], tilePosition[9,1]));

                tileContent[10]                                                             = coin;
                selectTile[10].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[10,0], tilePosition[10,1]));

                // Page 1 has eleven pieces, so the twelfth slot is hidden.
                selectTile[11].active                    = false;

                break;
            case 2 :
                previousPageButton.active                = true;
                nextPageButton.active                    = true;

                selectTile[0].active                     = true;
                selectTile[1].active                     = true;
                selectTile[2].active                     = true;
                selectTile[3].active                     = true;
                selectTile[4].active                     = true;
                selectTile[5].active                     = true;
                selectTile[6].active                     = true;
                selectTile[7].active                     = true;
                selectTile[8].active                     = true;
                selectTile[9].active                     = true;
                selectTile[10].active                    = true;
                selectTile[11].active                    = true;

                // Page 2 shifts rows by 11. For example, slot 3 holds door (15) at row 14,
                // (-0.002, 0.768).
                tileContent[0]                                                              = hiding;
                selectTile[0].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[11,0], tilePosition[11,1]));

                tileContent[1]                                                              = trigger;
                selectTile[1].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[12,0], tilePosition[12,1]));

                tileContent[2]                                                              = zapper;
                selectTile[2].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[13,0], tilePosition[13,1]));

                tileContent[3]                                                              = door;
                selectTile[3].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[14,0], tilePosition[14,1]));

                tileContent[4]                                                              = crusher;
                selectTile[4].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[15,0], tilePosition[15,1]));

                tileContent[5]                                                              = meteor;
                selectTile[5].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[16,0], tilePosition[16,1]));

                tileContent[6]                                                              = treadmill;
                selectTile[6].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[17,0], tilePosition[17,1]));

                tileContent[7]                                                              = cradle;
                selectTile[7].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[18,0], tilePosition[18,1]));

                tileContent[8]                                                              = transporter;
                selectTile[8].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[19,0], tilePosition[19,1]));

                tileContent[9]                                                              = armCrate;
                selectTile[9].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[20,0], tilePosition[20,1]));

                tileContent[10]                                                             = hammer;
                selectTile[10].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[21,0], tilePosition[21,1]));

                tileContent[11]                                                             = scaredRobots;
                selectTile[11].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[22,0], tilePosition[22,1]));

                break;

            case 3 :
                previousPageButton.active                = true;
                nextPageButton.active                    = false;

                // Page 3 has three pieces, so slots 3 to 11 are hidden, and only the previous
                // button leads away.
                selectTile[0].active                     = true;
                selectTile[1].active                     = true;
                selectTile[2].active                     = true;
                selectTile[3].active                     = false;
                selectTile[4].active                     = false;
                selectTile[5].active                     = false;
                selectTile[6].active                     = false;
                selectTile[7].active                     = false;
                selectTile[8].active                     = false;
                selectTile[9].active                     = false;
                selectTile[10].active                    = false;
                selectTile[11].active                    = false;

                // Rows shift by 23 here. For example, slot 0 holds sleepingRobots (24) at row 23,
                // (0.232, 0.651).
                tileContent[0]                                                              = sleepingRobots;
                selectTile[0].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[23,0], tilePosition[23,1]));

                tileContent[1]                                                              = magnet;
                selectTile[1].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[24,0], tilePosition[24,1]));

                tileContent[2]                                                              = decoy;
                selectTile[2].renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[25,0], tilePosition[25,1]));

                break;
        }
    }

    /// <summary>
    /// Uses the same transition that Awake uses to start the panel hidden.
    /// </summary>
    public void HideMenu() {
        thisMenu.StartTransition("Dismiss Forward");
    }

    /// <summary>
    /// selectedTile is a slot index from 0 to 11, not a piece number; the piece comes from
    /// tileContent as last drawn by UpdateMenu. For example, on page 2, slot 3 gives tileContent[3]
    /// = 15, so currentTile becomes 15 and UpdateTileIcon(15) uses row 14.
    /// </summary>
    public void TileSelected(int selectedTile) {
        HideMenu();
        // Clears the flag that editorTouchManager sets on the pick button when it opens this menu.
        editorController.selectionActive        = false;

        ec.currentTile                          = tileContent[selectedTile];
        UpdateTileIcon(tileContent[selectedTile]);

        // Add mode is set before ChangeEditorMode so that the switch goes to this mode.
        editorController.currentEditMode        = editorController.modeAdd;
        ec.ChangeEditorMode();
    }

    /// <summary>
    /// Maps a piece number to the row the menu showed it with. Numbers 1 to 9 follow page 1's
    /// order: 5 to row 0, 6 to 1, 1 to 2, 2 to 3, 3 to 4, 4 to 5, 8 to 6, 7 to 7 and 9 to 8. A
    /// number with no case, such as 0 or 27, leaves the icon unchanged.
    /// </summary>
    public void UpdateTileIcon(int selectedTile) {
        switch(selectedTile) {
            case 5 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[0,0], tilePosition[0,1]));
            break;

            case 6 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[1,0], tilePosition[1,1]));
            break;

            case 1 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[2,0], tilePosition[2,1]));
            break;

            case 2 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[3,0], tilePosition[3,1]));
            break;

            case 3 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[4,0], tilePosition[4,1]));
            break;

            case 4 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[5,0], tilePosition[5,1]));
            break;

            case 8 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[6,0], tilePosition[6,1]));
            break;

            case 7 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[7,0], tilePosition[7,1]));
            break;

            case 9 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[8,0], tilePosition[8,1]));
            break;

            // From 10 on, number n maps to row n - 1, matching the shifts on pages 2 and 3; for
            // example, hammer (22) uses row 21.
            case 10 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[9,0], tilePosition[9,1]));
            break;

            case 11 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[10,0], tilePosition[10,1]));
            break;

            case 12 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[11,0], tilePosition[11,1]));
            break;

            case 13 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[12,0], tilePosition[12,1]));
            break;

            case 14 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[13,0], tilePosition[13,1]));
            break;

            case 15 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[14,0], tilePosition[14,1]));
            break;

            case 16 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[15,0], tilePosition[15,1]));
            break;

            case 17 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[16,0], tilePosition[16,1]));
            break;

            case 18 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[17,0], tilePosition[17,1]));
            break;

            case 19 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[18,0], tilePosition[18,1]));
            break;

            case 20 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[19,0], tilePosition[19,1]));
            break;

            case 21 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[20,0], tilePosition[20,1]));
            break;

            case 22 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[21,0], tilePosition[21,1]));
            break;

            case 23 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[22,0], tilePosition[22,1]));
            break;

            case 24 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[23,0], tilePosition[23,1]));
            break;

            case 25 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[24,0], tilePosition[24,1]));
            break;

            case 26 :
                editorTileIcon.renderer.material.SetTextureOffset("_MainTex", new Vector2(tilePosition[25,0], tilePosition[25,1]));
            break;
        }
    }
}
