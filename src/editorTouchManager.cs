using UnityEngine;

/// <summary>
/// The editor's touch input, as touchInput is the game's: a tap reaches the editor by the name of
/// the object under the finger. Any other object tapped lies on the grid, and its cell is found
/// from its position over the 4 by 7 tile size. nameLevel sends CheckLevelSave here. A finger
/// dragged over the grid pans the editor's camera, one on its zoom button zooms it.
/// </summary>
[System.Serializable]
[RequireComponent( typeof( FingerDownDetector ) )]
[RequireComponent( typeof( FingerUpDetector ) )]
[RequireComponent( typeof( FingerMotionDetector ) )]
[RequireComponent( typeof( TapRecognizer ) )]
[RequireComponent( typeof( ScreenRaycaster ) )]
public class editorTouchManager : MonoBehaviour {

	public editorController ec;
	public editorSelectionMenu selectionMenuScript;
	public nameLevel nameLevelScript;
	public uploadLevel uploadLevelScript;
	public newUser newUserScript;
	public userLogin userLoginScript;
	public GameObject editMenu4;
	public textField textFieldScript;
	public textField2 textField2Script;
	public editorCamera editorCameraScript;

	private int editX;
	private int editY;
	private FingerGestures.Finger dragFinger;
	private FingerGestures.Finger zoomFinger;
	private Vector2 dragPosition;

	public virtual void OnTap( TapGesture gesture )
	{
		GameObject obj = gesture.Selection;
		if (!obj) return;
		string name = obj.name;
		if (name == "tileSelectButton") {
			ChangeMode(editorController.modeAdd);
		} else if (name == "editButton") {
			ChangeMode(editorController.modeEdit);
		} else if (name == "deleteButton") {
			ChangeMode(editorController.modeDelete);
		} else if (name == "moveButton") {
			ChangeMode(editorController.modeMove);
		} else if (name == "pickButton") {
			ChangeMode(editorController.modePick);
			editorController.selectionActive = true;
			selectionMenuScript.ShowMenu();
		} else if (name == "menuButton") {
			ChangeMode(editorController.modeMenu);
			CloseForms();
			editMenu4.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
		} else if (name.StartsWith("selectTile")) {
			// The slot number is the end of the name: selectTile07 is slot 7.
			selectionMenuScript.TileSelected(int.Parse(name.Substring(10)));
		} else if (name == "previousPageButton" || name == "nextPageButton") {
			editorSelectionMenu.currentPage += (name == "nextPageButton") ? 1 : -1;
			selectionMenuScript.UpdateMenu();
		} else if (name == "groupButton" && editorController.editActive) {
			// Computers and cages cycle their own colour. Poles, tubes and devices step through the
			// groups 0..8, poles and tubes also through -1 (no group), along their whole column.
			int[,,] data = levelData.tileData;
			int tile = Mathf.Abs(data[editX, editY, 0] % 100);
			if (tile == 7) {
				ec.UpdateComputer(editX, editY);
			} else if (tile == 9) {
				ec.UpdateCrateCage(editX, editY);
			} else if (tile == 3 || tile == 4 || (tile > 12 && tile < 20)) {
				data[editX, editY, 1] = (data[editX, editY, 1] < 8) ? data[editX, editY, 1] + 1 : ((tile < 5) ? -1 : 0);
				ec.UpdateGroup(editX, editY);
			}
		} else if (name == "directionButton" && editorController.editActive) {
			// Poles and tubes turn the direction of their whole column.
			int tile = Mathf.Abs(levelData.tileData[editX, editY, 0] % 100);
			if (tile == 3 || tile == 4) {
				levelData.tileData[editX, editY, 3] = -levelData.tileData[editX, editY, 3];
				ec.UpdateDirection(editX, editY);
			}
		} else if (name == "playButton" && editorController.playerAdded) {
			// Test-play: the game knows the editor is in use (gc marks the level tested when it is
			// won, touchInput comes back here), and the editor rebuilds the level from tileData.
			PlayerPrefs.SetString("editorInUse", "true");
			levelData.levelActive = true;
			ec.UpdateLevelTested(0);
			ec.loadingMessage.active = true;
			Application.LoadLevelAsync("testLevel");
		} else if (name == "saveButton") {
			OpenForm(nameLevelScript.gameObject);
			nameLevelScript.StartNaming();
		} else if (name == "nameLevelEnterButton") {
			nameLevelScript.SubmitName();
		} else if (name == "loadButton") {
			// Reloads the level as it was last saved.
			StartCoroutine(ec.LoadLevelData(SlotKey("userLevelData", ec.currentSaveSlot)));
		} else if (name == "copyButton") {
			ec.CopyLevelData();
		} else if (name == "copySolutionButton") {
			ec.CopySolutionData();
		} else if (name == "importButton") {
			textFieldScript.ShowField();
		} else if (name == "importOkButton") {
			// The typed level string is read from the prefs, as a saved level is.
			PlayerPrefs.SetString("importedLevel", textFieldScript.levelData);
			StartCoroutine(ec.LoadLevelData("importedLevel"));
			textFieldScript.HideField();
		} else if (name == "importCancelButton") {
			textFieldScript.HideField();
		} else if (name == "importSolutionButton") {
			textField2Script.ShowField();
		} else if (name == "importSolutionOkButton") {
			textField2Script.ImportNow();
		} else if (name == "importSolutionCancelButton") {
			textField2Script.HideField();
		} else if (name == "uploadButton") {
			OpenForm(uploadLevelScript.gameObject);
			uploadLevelScript.InitilizeUpload();
		} else if (name == "uploadEnterButton") {
			uploadLevelScript.SubmitLevelEnterRequest();
		} else if (name == "newUserButton") {
			OpenForm(newUserScript.gameObject);
			newUserScript.StartNewUser();
		} else if (name == "newUserName") {
			newUserScript.SwitchToUserName();
		} else if (name == "newUserEmail") {
			newUserScript.SwitchToEmail();
		} else if (name == "newUserEmailRepeat") {
			newUserScript.SwitchToRepeatEmail();
		} else if (name == "newUserEnterButton") {
			newUserScript.AcceptNewUserInput();
		} else if (name == "loginButton") {
			OpenForm(userLoginScript.gameObject);
			userLoginScript.StartLogin();
		} else if (name == "userLoginName") {
			userLoginScript.SwitchToUserName();
		} else if (name == "userLoginEmail") {
			userLoginScript.SwitchToEmail();
		} else if (name == "loginEnterButton") {
			userLoginScript.AcceptEmailInput();
		} else if (OnGrid(obj)) {
			// Taps off the grid, on the HUD, do nothing here (OnGrid).
			TileTapped(obj, Mathf.RoundToInt(obj.transform.position.x / 4), Mathf.RoundToInt(obj.transform.position.y / 7));
		}
	}

	public virtual bool OnGrid( GameObject obj )
	{
		int x = Mathf.RoundToInt(obj.transform.position.x / 4);
		int y = Mathf.RoundToInt(obj.transform.position.y / 7);
		return x >= 0 && x < editorController.maxX && y >= 0 && y < editorController.maxY;
	}

	public virtual void OnFingerDown( FingerDownEvent e )
	{
		if (!e.Selection) return;
		if (e.Selection == editorCameraScript.zoomButton) {
			zoomFinger = e.Finger;
			Zoom(e.Position);
		} else if (OnGrid(e.Selection)) {
			dragFinger = e.Finger;
			dragPosition = e.Position;
		}
	}

	/// <summary>
	/// The zoom follows the finger's height on screen, as the game's zoom bar does; the grid
	/// follows the dragging finger, at its depth from the camera.
	/// </summary>
	public virtual void OnFingerMove( FingerMotionEvent e )
	{
		if (e.Finger == zoomFinger) {
			Zoom(e.Position);
		} else if (e.Finger == dragFinger) {
			Camera cam = editorCameraScript.camera;
			float depth = -cam.transform.position.z;
			editorCameraScript.MoveCamera(cam.ScreenToWorldPoint(new Vector3(dragPosition.x, dragPosition.y, depth)) - cam.ScreenToWorldPoint(new Vector3(e.Position.x, e.Position.y, depth)));
			dragPosition = e.Position;
		}
	}

	/// <summary>
	/// The knob moves with the zoom, as on the game's zoom bar.
	/// </summary>
	public virtual void Zoom( Vector2 position )
	{
		float zoom = (Mathf.Clamp(position.y / Screen.height, 0.08f, 0.48f) - 0.08f) * 2.5f;
		Transform knob = editorCameraScript.zoomButton.transform;
		knob.localPosition = new Vector3(knob.localPosition.x, -0.023f + 0.111f * zoom, knob.localPosition.z);
		editorCameraScript.UpdateZoom(zoom);
	}

	public virtual void OnFingerUp( FingerUpEvent e )
	{
		zoomFinger = null;
		dragFinger = null;
	}

	/// <summary>
	/// Add places the chosen piece (a second tap turns a robot or recolours a crate), delete places
	/// the empty tile 0, and edit opens the group and direction menus for the cell.
	/// </summary>
	public virtual void TileTapped( GameObject obj, int x, int y )
	{
		int mode = editorController.currentEditMode;
		if (mode == editorController.modeAdd) {
			ec.AddObject(obj, x, y);
		} else if (mode == editorController.modeDelete) {
			int selected = ec.currentTile;
			ec.currentTile = 0;
			ec.AddObject(obj, x, y);
			ec.currentTile = selected;
		} else if (mode == editorController.modeEdit) {
			editX = x;
			editY = y;
			editorController.editActive = true;
			ec.editMenu1.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
			ec.editMenu2.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
		}
	}

	public virtual void ChangeMode( int mode )
	{
		editorController.currentEditMode = mode;
		ec.ChangeEditorMode();
	}

	/// <summary>
	/// Saves the level under the name nameLevel took, in the slot that holds that name or else the
	/// first free one, where editorController.Start finds it again.
	/// </summary>
	public virtual void CheckLevelSave()
	{
		string levelName = nameLevelScript.nameLevelText.Text;
		int slot = 0;
		while (PlayerPrefs.HasKey(SlotKey("userLevelName", slot)) && PlayerPrefs.GetString(SlotKey("userLevelName", slot)) != levelName) slot++;
		ec.SaveLevelData(SlotKey("userLevelData", slot));
		PlayerPrefs.SetString(SlotKey("userLevelName", slot), levelName);
		PlayerPrefs.SetString("currentLevelName", levelName);
		PlayerPrefs.SetInt("currentSaveSlot", slot);
		ec.currentLevelName = levelName;
		ec.currentSaveSlot = slot;
		ec.UpdateLevelTested(-1);
		nameLevelScript.gameObject.SetActiveRecursively(false);
		editMenu4.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
	}

	/// <summary>
	/// Slot keys carry three digits, as editorController.Start reads them: slot 7 is
	/// "userLevelData007".
	/// </summary>
	public virtual string SlotKey( string key, int slot )
	{
		return key + slot.ToString("000");
	}

	/// <summary>
	/// One form at a time, over the hidden menu; a form brings the menu back when it succeeds.
	/// </summary>
	public virtual void OpenForm( GameObject form )
	{
		CloseForms();
		editMenu4.transform.localScale = new Vector3(0, 0, 0);
		form.SetActiveRecursively(true);
	}

	public virtual void CloseForms()
	{
		nameLevelScript.gameObject.SetActiveRecursively(false);
		uploadLevelScript.gameObject.SetActiveRecursively(false);
		newUserScript.gameObject.SetActiveRecursively(false);
		userLoginScript.gameObject.SetActiveRecursively(false);
	}
}
