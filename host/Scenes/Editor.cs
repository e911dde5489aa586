// The editor scene, which lies behind the access check (password.cs): the level editor
// (editorController) with the pieces it places, its toolbar, the palette (editorSelectionMenu),
// the edit menus and the menu of its forms (naming, upload, new user, log in), the text fields
// that import a level string and a solution, the touch manager, the camera with its zoom button,
// the level data and the user settings.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A piece carrying one of the game's device scripts, switched off: in the editor it only
	/// takes the messages that show its state, and needs no game controller.</summary>
	static GameObject Device<T>(string name, Action<GameObject, T> setup = null) where T : MonoBehaviour =>
		Prefab<T>(name, (p, s) => { s.enabled = false; setup?.Invoke(p, s); });

	/// <summary>A text field with the SpriteText that shows what is typed into it.</summary>
	static UITextField Field(string name, string label, GameObject parent)
	{
		SpriteText text = Text(label, parent);
		return Add<UITextField>(Obj(name, parent), f => f.label = text);
	}

	/// <summary>A form of the editor's menu, hidden until its menu button opens it.</summary>
	static GameObject Form(string name, GameObject hud) => Obj(name, hud, z: 0.5f, active: false);

	static void Editor()
	{
		GameObject hud = Obj("HUD_camera", y: 200, z: -10);
		Add<Camera>(hud, c => c.orthographic = true);
		editorCamera cameraScript = Add<editorCamera>(MainCamera(44, 25, -138), c => c.zoomButton = Obj("zoomButton", hud, 0.55f, z: 1));
		levelData data = Add<levelData>(Obj("levelData"));
		Add<userSettings>(Obj("userSettings"), u => { u.levelData = data.gameObject; u.levelDataScript = data; });
		textField levelField = Add<textField>(Obj("textField"), f =>
		{
			f.okButton = Obj("importOkButton", hud, -0.1f, 0.3f, 1);
			f.cancelButton = Obj("importCancelButton", hud, 0, 0.3f, 1);
		});
		textField2 solutionField = Add<textField2>(Obj("textField2"), f =>
		{
			f.okButton = Obj("importSolutionOkButton", hud, 0.1f, 0.3f, 1);
			f.cancelButton = Obj("importSolutionCancelButton", hud, 0.2f, 0.3f, 1);
		});

		// The toolbar, the level's name and the palette.
		GameObject toolbar = Obj("toolbar", hud, z: 1);
		GameObject tileSelectButton = Obj("tileSelectButton", toolbar, -0.3f);
		GameObject tileSelectIcon = Obj("tileSelectIcon", tileSelectButton, z: -0.01f);
		SpriteText levelName = Text("levelNameText", hud);
		GameObject palette = Obj("editorSelectionMenu", hud, z: 0.8f);
		editorSelectionMenu menu = Add<editorSelectionMenu>(palette, m =>
		{
			m.thisMenu = Add<UIPanel>(palette);
			m.editorTileIcon = tileSelectIcon;
			for (int i = 0; i < 12; i++)
				typeof(editorSelectionMenu).GetField($"selectTile{i:00}").SetValue(m, Obj($"selectTile{i:00}", palette, -0.15f + i % 4 * 0.1f, 0.1f - i / 4 * 0.1f));
			m.previousPageButton = Obj("previousPageButton", palette, -0.25f);
			m.nextPageButton = Obj("nextPageButton", palette, 0.25f);
		});

		// The edit menus (group, direction) and the menu of forms, hidden by a scale of zero.
		GameObject editMenu1 = Obj("editMenu1", hud, 0.3f, 0.1f, 0.9f);
		GameObject editMenu2 = Obj("editMenu2", hud, 0.3f, -0.1f, 0.9f);
		GameObject editMenu4 = Obj("editMenu4", hud, z: 0.9f);
		Obj("groupButton", editMenu1);
		Obj("directionButton", editMenu2);
		foreach (GameObject m in new[] { editMenu1, editMenu2, editMenu4 }) m.transform.localScale = new Vector3(0, 0, 0);
		foreach (string button in new[] { "saveButton", "loadButton", "copyButton", "uploadButton", "newUserButton",
			"importButton", "importSolutionButton", "copySolutionButton" })
			Obj(button, editMenu4);
		SpriteText loginText = Text("loginText", Obj("loginButton", editMenu4), "LOG IN");

		editorController ec = Add<editorController>(Obj("editorController"), e =>
		{
			e.selectionMenuScript = menu;
			foreach (string button in new[] { "moveButton", "menuButton", "pickButton", "editButton", "deleteButton", "playButton" })
				typeof(editorController).GetField(button).SetValue(e, Obj(button, toolbar));
			e.tileSelectButton = tileSelectButton;
			e.tileSelectIcon = tileSelectIcon;
			e.editMenu1 = editMenu1;
			e.editMenu2 = editMenu2;
			e.loadingMessage = Obj("loadingMessage", hud, active: false);
			e.levelNameText = levelName;
			e.levelDataScript = data;
			EditorPieces(e);
		});
		menu.ec = ec;

		// The forms: naming the level, upload, a new account and logging in.
		GameObject naming = Form("nameLevel", hud);
		nameLevel namer = Add<nameLevel>(naming, n =>
		{
			n.nameLevelField = Field("nameLevelField", "nameLevelText", naming);
			n.nameLevelText = n.nameLevelField.label;
			n.nameLevelDisplayedText = Text("nameLevelDisplayedText", naming);
			Obj("nameLevelEnterButton", naming);
		});
		Add<limitText>(Obj("limitText", naming), l =>
		{
			l.levelNameTextField = namer.nameLevelField;
			l.levelNameText = namer.nameLevelText;
			l.myLevelNameText = Text("limitTextDisplayed", naming);
		});

		GameObject upload = Form("uploadLevel", hud);
		GameObject uploadItems = Obj("uploadLevelMenuItems", upload);
		uploadLevel uploader = Add<uploadLevel>(upload, u =>
		{
			u.levelName = Field("uploadLevelName", "uploadLevelNameText", uploadItems);
			u.levelNameText = u.levelName.label;
			u.levelNameDisplayedText = Text("uploadLevelNameDisplayedText", uploadItems);
			u.userName = Text("uploadUserName", uploadItems);
			u.uploadLevelStatusText = Text("uploadLevelStatusText", upload);
			u.uploadLevelMenuItems = uploadItems;
			u.enterButton = Obj("uploadEnterButton", uploadItems);
			u.editMenu4 = editMenu4;
			u.ec = ec;
		});

		GameObject account = Form("newUser", hud);
		GameObject accountItems = Obj("newUserMenuItems", account);
		newUser accounts = Add<newUser>(account, n =>
		{
			n.newUserName = Field("newUserName", "newUserNameText", accountItems);
			n.newUserEmail = Field("newUserEmail", "newUserEmailText", accountItems);
			n.newUserEmailRepeat = Field("newUserEmailRepeat", "newUserEmailRepeatText", accountItems);
			n.userNameText = n.newUserName.label;
			n.userEmailText = n.newUserEmail.label;
			n.userEmailRepeatText = n.newUserEmailRepeat.label;
			n.userNameDisplayedText = Text("newUserNameDisplayedText", accountItems);
			n.userEmailDisplayedText = Text("newUserEmailDisplayedText", accountItems);
			n.userEmailRepeatDisplayedText = Text("newUserEmailRepeatDisplayedText", accountItems);
			Obj("newUserEnterButton", accountItems);
			n.newUserMenuItems = accountItems;
			n.emailsDontMatch = Obj("emailsDontMatch", hud, active: false);
			n.newUserStatusText = Text("newUserStatusText", account);
			n.editMenu4 = editMenu4;
			n.loginText = loginText;
		});

		GameObject login = Form("userLogin", hud);
		GameObject loginItems = Obj("userLoginMenuItems", login);
		userLogin logins = Add<userLogin>(login, u =>
		{
			u.userLoginName = Field("userLoginName", "userLoginNameText", loginItems);
			u.userLoginEmail = Field("userLoginEmail", "userLoginEmailText", loginItems);
			u.userNameText = u.userLoginName.label;
			u.userEmailText = u.userLoginEmail.label;
			u.userNameDisplayedText = Text("userLoginNameDisplayedText", loginItems);
			u.userEmailDisplayedText = Text("userLoginEmailDisplayedText", loginItems);
			Obj("loginEnterButton", loginItems);
			u.userLoginMenuItems = loginItems;
			u.loginStatusText = Text("loginStatusText", login);
			u.editMenu4 = editMenu4;
			u.loginText = loginText;
		});

		GameObject touch = Obj("editorTouchManager");
		namer.editorTouchManager = touch;
		Add<editorTouchManager>(touch, t =>
		{
			t.ec = ec;
			t.selectionMenuScript = menu;
			t.nameLevelScript = namer;
			t.uploadLevelScript = uploader;
			t.newUserScript = accounts;
			t.userLoginScript = logins;
			t.editMenu4 = editMenu4;
			t.textFieldScript = levelField;
			t.textField2Script = solutionField;
			t.editorCameraScript = cameraScript;
		});
	}

	/// <summary>The pieces the editor places on its grid, by the fields of editorController.</summary>
	static void EditorPieces(editorController e)
	{
		e.editorTile = Piece("editorTile");
		e.playerObject = Piece("player");
		e.robotObject = Piece("robot");
		e.wallColliderObject = Piece("wallCollider");
		foreach (string name in new[] { "floor", "gap", "ladder", "ladderHalf", "floorPole", "poleGap", "poleGapTop", "floorTube",
			"tubeBase", "tubeBaseUpper", "floorCollider", "sideLeft", "sideRight", "wall", "coin", "floorTrigger", "hiding",
			"floorDoor", "floorCrusher", "floorTreadmill", "cradle", "transporter" })
			typeof(editorController).GetField(name + "Object").SetValue(e, Piece(name));
		// Poles are the game's player tubes, tubes its crate tubes: their pieces take the direction.
		foreach (string name in new[] { "poleHalf", "poleMidway", "poleBottom" })
			typeof(editorController).GetField(name + "Object").SetValue(e, Prefab<tubeBeamOutro>(name));
		foreach (string name in new[] { "tube", "tubeTop", "tubeBottom" })
			typeof(editorController).GetField(name + "Object").SetValue(e, Prefab<crateTubeEditor>(name));
		e.crateObject = Prefab<crateEditor>("crate", (p, c) => CoreMaterials(p));
		e.crateCageObject = Prefab<crateArms>("crateCage", (p, a) => CoreMaterials(p));
		e.colorIndicatorObject = Prefab<colorIndicator>("colorIndicator");
		e.zapperObject = Prefab<electricityEditor>("zapper");
		e.powerUpObject = Prefab<powerUpIconEditor>("powerUp");
		e.computerObject = Device<computer>("computer", (p, c) =>
		{
			GameObject screen = Obj("screen", p);
			screen.renderer.materials = new[] { new Material { name = "screen" } };
			c.screenObject = screen;
			c.screenObjectScript = Add<computerScreen>(screen);
		});
		e.triggerObject = Device<trigger>("trigger");
		e.doorObject = Device<door>("door", (p, d) =>
		{
			d.doorPanel = Obj("doorPanel", p);
			Add<doorObjectEditor>(d.doorPanel);
		});
		e.crusherObject = Device<crusher>("crusher");
		e.meteorObject = Device<meteor>("meteor");
		e.treadmillObject = Device<movingFloor>("treadmill");
	}
}
