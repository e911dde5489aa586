// The testLevel scene, where every level is played: the game controller, the level manager with
// every prefab it builds a level from, the level data, the camera rig, the HUD (touch d-pad, zoom
// bar, in-game menu, win and lose menu, tutorial text), the joystick and the music.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A prefab with the named script, built further by the setup.</summary>
	static GameObject Prefab<T>(string name, Action<GameObject, T> setup = null) where T : MonoBehaviour
	{
		// Prefab(name) makes the object, then the script is added and setup runs with both, so
		// setup can add children and fill the script's fields; a null setup leaves the prefab with
		// just the script.
		GameObject prefab = Prefab(name);
		T script = prefab.AddComponent<T>();
		setup?.Invoke(prefab, script);
		return prefab;
	}

	/// <summary>A prefab of one piece of the level with a collider, as a trigger or not.</summary>
	static GameObject Piece(string name, bool trigger = false)
	{
		GameObject prefab = Prefab(name);
		// Relies on Prefab(name) giving an object with a collider; only its trigger flag is set
		// here.
		prefab.collider.isTrigger = trigger;
		return prefab;
	}

	/// <summary>A copy of a prefab as a child of another.</summary>
	static GameObject Instance(GameObject prefab, GameObject parent)
	{
		// Instantiate names the clone after the source with "(Clone)" added, so the name is set
		// back to the prefab's before the copy is parented.
		var copy = (GameObject)UnityEngine.Object.Instantiate(prefab);
		copy.name = prefab.name;
		copy.transform.parent = parent.transform;
		return copy;
	}

	/// <summary>An alien fighter of the background: a ship that turns and beams.</summary>
	static GameObject AlienFighter() => Prefab<spaceship>("alienFighter", (p, s) => s.beam = Obj("beam", p));

	/// <summary>The HUD icon of a computer's running timer.</summary>
	static GameObject TimerIcon() => Prefab<timerGroup>("timerIcon", (p, t) =>
	{
		t.groupColor = Obj("groupColor", p);
		t.groupColor.renderer.materials = new[] { new Material { name = "colorIndicatorScreen" } };
		t.timerObject = Obj("timerObject", p);
	});

	/// <summary>Debris: a group that stays put, with pieces that fly apart, fade and go.</summary>
	static GameObject Debris(string name) => Prefab<robotDebris>(name, (d, s) =>
	{
		// Only the root script is marked as group controller; the three piece scripts keep their
		// default.
		s.groupController = true;
		for (int i = 1; i <= 3; i++) Add<robotDebris>(Obj($"piece{i}", d));
	});

	/// <summary>A renderer whose materials include the "core" one that crates and cages colour.</summary>
	static void CoreMaterials(GameObject go) =>
		go.renderer.materials = new[] { new Material { name = "shell" }, new Material { name = "core" } };

	static void TestLevel()
	{
		// The HUD camera sits at y 200, apart from the main camera at (44, 43, -138); the HUD's
		// menus and controls below are its children.
		GameObject hud = Obj("HUD_camera", y: 200, z: -10);
		Add<Camera>(hud, c => c.orthographic = true);
		GameObject mainCamera = MainCamera(44, 43, -138);
		GameObject dolly = Obj("cameraDolly");
		GameObject earth = Obj("earth", z: 200);
		Add<earth>(earth);
		// The space dust behind the level scrolls; the camera moves it for parallax, gc shakes it.
		GameObject background = Obj("background", z: 150);
		Add<DustAnimator>(background, d => d.xSpeed = 0.02f);
		GameObject music = Music();
		music.audio.playOnAwake = false;
		Add<music>(music);
		Add<joystick>(Obj("joystick"), j => j.deadzone = 0.2f);
		Add<microphone>(Obj("microphone"));
		Add<cursor>(Obj("cursorGroup"));
		levelData data = Add<levelData>(Obj("levelData"));
		GameObject colorGroups = Obj("colorIndicatorGroup");
		GameObject robotGroup = Obj("robotGroup");
		// blackTransparent and fingerPressSquare are later handed to both the level manager and,
		// for blackTransparent, the win and lose menu; blackTransparent starts hidden.
		GameObject blackTransparent = Obj("blackTransparent", hud, z: 1, active: false);
		GameObject fingerPressSquare = Obj("fingerPressSquare", hud, z: 1);
		GameObject loadingText = Obj("loadingText", hud, active: false);
		// This one loadingPercentText is given to both gc and touchInput.
		SpriteText loadingPercent = Text("loadingPercentText", loadingText);
		// A GUIText stands at a share of the screen: fps's in the top left corner.
		GameObject fpsObject = Obj("fps", x: 0.02f, y: 0.98f);
		Add<GUIText>(fpsObject);
		Add<fps>(fpsObject);
		Add<fps1>(Obj("fps1", hud, -0.3f, 0.13f, 1), f => f.fpsText = Text("fpsText", f.gameObject));

		// The HUD: the d-pad, the zoom bar and the menu buttons.
		GameObject zoomGroup = Obj("zoomGroup", hud, z: 1);
		// The zoom bar and its button both sit at x -0.3 in zoomGroup.
		GameObject zoomBar = Obj("zoomBar", zoomGroup, -0.3f);
		GameObject zoomButton = Obj("zoomButton", zoomGroup, -0.3f);
		GameObject directionGroup = Obj("directionControllerGroup", hud, z: 1);
		GameObject scale = Obj("gameControllerScale", directionGroup);
		GameObject directionController = Obj("directionController", scale, -0.2f, -0.1f);
		var pad = new GameObject[9];
		// Button 0 sits at the centre; buttons 1 to 8 go round a circle of radius 0.03 every 45
		// degrees clockwise from the top, with x = 0.03 sin and y = 0.03 cos: button 1 at (0,
		// 0.03), button 3 at (0.03, 0), button 5 at (0, -0.03).
		for (int i = 0; i < 9; i++)
		{
			float angle = (i - 1) * Mathf.PI / 4;
			pad[i] = i == 0 ? Obj("controllerButton0", directionController)
				: Obj($"controllerButton{i}", directionController, 0.03f * (float)Math.Sin(angle), 0.03f * (float)Math.Cos(angle));
		}
		GameObject menuButtonsGroup = Obj("menuButtonsGroup", hud, z: 1);
		GameObject menuButtons = Obj("menuButtons", menuButtonsGroup, active: false);
		Obj("pauseButton", menuButtonsGroup, 0.2f, 0.1f);
		Obj("retryButton", menuButtonsGroup, 0.2f, 0.05f);

		GameObject inGameMenu = Obj("inGameMenu", hud, z: 0.9f, active: false);
		GameObject nonControls = Obj("nonControlsMenuGroup", inGameMenu);
		GameObject controlsMenu = Obj("inGameControlsMenu", hud, z: 0.9f, active: false);
		Obj("controlsAdjustDoneButton", controlsMenu);
		Obj("controlsLargeButton", controlsMenu);
		Obj("controlsSmallButton", controlsMenu);
		// These four objects exist before any script is added because gc is given touchObject and
		// database, and touchInput is given gcObject and database, before their own scripts are
		// attached.
		GameObject managerObject = Obj("levelManager");
		GameObject gcObject = Obj("gameController");
		GameObject touchObject = Obj("touchInput");
		GameObject database = Obj("updateDatabase");

		// The win and lose menu.
		GameObject winLose = Obj("winLoseMenu", hud, z: 0.8f);
		GameObject winButtons = Obj("winButtons", winLose, active: false);
		Obj("nextLevelButton", winButtons, 0.05f);
		Obj("levelSelectText", winButtons, -0.05f);
		GameObject loseButtons = Obj("loseButtons", winLose, active: false);
		Obj("retryLevelButton", loseButtons);

		// gc is added before the menus, the camera script and the update database because each of
		// those is given game.
		gc game = Add<gc>(gcObject, g =>
		{
			g.robotGroup = robotGroup;
			g.musicObject = music;
			g.lockedTextGroup = Obj("lockedTextGroup", hud, z: 1);
			g.lockedText = Text("lockedText", g.lockedTextGroup);
			g.loadingMessage = Obj("loadingMessage", hud, active: false);
			g.colorIndicatorGroup = colorGroups;
			g.directionController = directionController;
			g.winLoseMenu = winLose;
			g.fingerPressSquare = fingerPressSquare;
			g.playbackMessage = Obj("playbackMessage", hud, active: false);
			g.touchInput = touchObject;
			g.updateDatabase = database;
			g.loadingText = loadingText;
			g.loadingPercentText = loadingPercent;
			g.background = background;
		});

		Add<inGameMenu>(inGameMenu, m =>
		{
			m.HUDcamera = hud;
			// Each menu entry is a text whose GameObject is stored; the CONTINUE text's is not.
			m.restartLevelObject = Text("restartLevelText", nonControls, "RESTART LEVEL").gameObject;
			m.showSolutionObject = Text("showSolutionText", nonControls, "SHOW SOLUTION").gameObject;
			m.levelMenuObject = Text("levelSelectText", nonControls, "LEVEL SELECT").gameObject;
			m.showControlsObject = Text("controlsText", nonControls, "CONTROLS").gameObject;
			Text("continueText", nonControls, "CONTINUE");
			m.controlsMenu = controlsMenu;
			m.gc = game;
		});

		Add<winLoseMenuScript>(winLose, w =>
		{
			w.menu = Obj("menu", winLose, active: false);
			w.winButtons = winButtons;
			w.loseButtons = loseButtons;
			w.starHolderGroup = Obj("starHolderGroup", winLose, active: false);
			Add<successMessage>(w.starHolderGroup);
			w.star1 = Obj("winStar1", w.starHolderGroup, active: false);
			w.star2 = Obj("winStar2", w.starHolderGroup, active: false);
			w.star3 = Obj("winStar3", w.starHolderGroup, active: false);
			// The three win stars start at zero scale as well as inactive.
			foreach (GameObject star in new[] { w.star1, w.star2, w.star3 }) star.transform.localScale = new Vector3(0, 0, 0);
			w.niceText = Obj("niceText", winLose, active: false);
			w.greatText = Obj("greatText", winLose, active: false);
			w.perfectText = Obj("perfectText", winLose, active: false);
			w.failText = Obj("failText", winLose, active: false);
			w.solutionUsed = Obj("solutionUsed", winLose, active: false);
			w.tipGroup = Obj("tipGroup", winLose, active: false);
			w.tipText = Text("tipText", w.tipGroup);
			w.blackTransparent = blackTransparent;
			w.gc = game;
		});

		// The camera script is made before touchInput and levelManager, which both take
		// cameraScript.
		camera cameraScript = Add<camera>(mainCamera, c =>
		{
			c.cameraDolly = dolly;
			c.zoomButton = zoomButton;
			c.earth = earth;
			c.backgroundImage = background;
			c.gc = game;
		});

		Add<touchInput>(touchObject, t =>
		{
			t.HUDcamera = hud.camera;
			t.cameraScript = cameraScript;
			t.gc = game;
			t.gameController = gcObject;
			t.gameControllerScale = scale;
			t.zoomBar = zoomBar;
			t.zoomButton = zoomButton;
			t.zoomGroup = zoomGroup;
			t.directionControllerGroup = directionGroup;
			t.directionController = directionController;
			t.controllerStick = Obj("controllerStick", directionController);
			t.dragController = Obj("dragController", directionGroup);
			// Reflection sets button1 to button8 from pad[1] to pad[8]; the centre button pad[0]
			// goes to no field, and each name must be a public field of touchInput or SetValue
			// throws on the null FieldInfo.
			for (int i = 1; i <= 8; i++) typeof(touchInput).GetField($"button{i}").SetValue(t, pad[i]);
			t.menuButtonsGroup = menuButtonsGroup;
			t.menuButtons = menuButtons;
			t.menuRequestButton = Obj("menuRequestButton", menuButtonsGroup);
			t.inGameMenu = inGameMenu;
			t.inGameControlsMenu = controlsMenu;
			t.nonControlsMenuGroup = nonControls;
			t.loadingText = loadingText;
			t.loadingPercentText = loadingPercent;
			t.levelDataScript = data;
			t.updateDatabase = database;
		});
		Add<updateDatabase>(database, u => u.gc = game);

		Add<levelManager>(managerObject, l =>
		{
			l.cameraScript = cameraScript;
			l.HUDcamera = hud;
			l.earth = earth;
			l.blackTransparent = blackTransparent;
			l.fingerPressSquare = fingerPressSquare;
			l.floorGroup = Obj("floorGroup");
			l.tubeBaseGroup = Obj("tubeBaseGroup");
			// Nine colour groups under colorIndicatorGroup, each with CombineChildren disabled,
			// are set by name: "LtBlue" fills colorIndicatorGroupObjectLtBlue.
			foreach (string colour in new[] { "Red", "Green", "Blue", "Yellow", "Purple", "LtBlue", "White", "Grey", "Orange" })
			{
				GameObject group = Obj("colorIndicatorGroup" + colour, colorGroups);
				Add<CombineChildren>(group, c => c.enabled = false);
				typeof(levelManager).GetField("colorIndicatorGroupObject" + colour).SetValue(l, group);
			}
			LevelPrefabs(l);
		});
	}

	/// <summary>The pieces and objects a level is built from.</summary>
	static void LevelPrefabs(levelManager l)
	{
		l.floorObject = Piece("floor");
		// The midway pieces (a tube's is built from tubeUpper) are the triggers robots count on a climb.
		foreach (string name in new[] { "floorLadder", "floorPole", "floorTube", "ladder", "ladderMidway", "ladderHalf", "ladderGap",
			"poleBottom", "poleHalf", "poleGap", "poleGapTop", "poleMidway", "tubeUpper", "tubeLower", "tubeMidway", "tubeBottom",
			"tubeGap", "tubeGapTop", "tubeBase", "tubeBaseUpper", "floorTrigger", "floorDoor", "floorCrusher", "floorTreadmill" })
			typeof(levelManager).GetField(name + "Object").SetValue(l, Piece(name, name.EndsWith("Midway") || name == "tubeUpper"));
		l.edgeLeftObject = Piece("floorSideLeft");
		l.edgeRightObject = Piece("floorSideRight");
		l.hidingObject = Piece("hiding", true);
		l.gapBeamObject = Prefab<gapBeam>("gapBeam", (p, g) => p.collider.isTrigger = true);
		l.cameraTarget = Prefab<cameraTarget>("cameraTarget");
		l.alienFighter = AlienFighter();

		// One flare prefab serves the crate, cage, computer, coin and power-up: each gets its own
		// copy through Instance, parented to it, with the renderer already switched on.
		GameObject flare = Prefab<particle>("flare", (p, f) => p.renderer.enabled = true);
		l.playerObject = Prefab<playerController>("player", (p, c) =>
		{
			p.collider.isTrigger = false;
			// The rigidbody may not rotate or move in Y or Z under physics, so physics moves the
			// player along X only.
			p.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
			c.playerMoveDistance = 8;
			c.shadow = Obj("shadow", p);
			c.playerArrow = Obj("playerArrow", p);
			c.playerGeo = Obj("playerGeo", p);
			c.spineBone = Obj("spine", p).transform;
			c.keyboardSmoke = Prefab("keyboardSmoke");
			c.playerBeamsIn = Prefab("playerBeamsIn");
			Events(p, "placingCrateInHolder", 0, (0.5f, "PlayIdleAnimation"));
			// Footsteps are hooked to both the plain run and the run with a crate.
			Steps(p, "PlayFootStepSound", "running", "runningWithCrate");
			Steps(p, "PlayLadderSound", "climbing");
		});

		l.crateObject = Prefab<crateGroup>("crateGroup", (p, g) =>
		{
			// The group's collider is a trigger while the crate's own is solid; a further trigger
			// child carries crateTrigger pointing at the crate.
			p.collider.isTrigger = true;
			GameObject crateObject = Obj("crate", p);
			CoreMaterials(crateObject);
			Add<Animation>(crateObject);
			Add<AudioSource>(crateObject);
			crateObject.collider.isTrigger = false;
			g.crate = crateObject;
			g.smoke = Obj("smoke", p);
			// The crate script and the group share the one smoke object.
			g.crateScript = Add<crate>(crateObject, c => { c.crateGroup = p; c.crateGroupScript = g; c.smoke = g.smoke; });
			g.shadow = Obj("shadow", p);
			g.flare = Instance(flare, p);
			// The smoke goes where the crate lands: on the player, on a robot, on the ground.
			Events(crateObject, "cratePickedUpByPlayer", 0, (0.4f, "SmokeOnPlayer"));
			Events(crateObject, "cratePickedUpByRobot", 0, (0.5f, "SmokeOnRobot"));
			Events(crateObject, "crateDroppedByPlayer", 0, (0f, "SmokeOnGround"));
			Events(crateObject, "crateDroppedByRobot", 0, (0f, "SmokeOnGround"));
			Add<crateTrigger>(Obj("crateTrigger", p), t => t.crate = crateObject).collider.isTrigger = true;
		});

		l.crateCageObject = Prefab<crateArms>("crateCage", (p, a) =>
		{
			p.collider.isTrigger = true;
			CoreMaterials(p);
			a.flare = Instance(flare, p);
			Add<crateClamps>(Obj("crateClamps", p), c => Add<Animation>(c.gameObject));
		});

		l.colorIndicatorObject = Prefab<colorIndicator>("colorIndicator");
		l.robotObject = Prefab<robotController>("robot", (p, r) =>
		{
			p.collider.isTrigger = false;
			r.robotStatus = 1;
			// The crate is lifted partway through the pick-up, carried from its end; a cradle's swing ends in a walk.
			foreach (string side in new[] { "Right", "Left" })
				Events(p, "robotPickUpCrate" + side, 0, (0.3f, "StartPickUpOfCrate"), (1f, "TransitionToCarryCrate"));
			Events(p, "cradleSwing", 0, (1f, "StartWalking"));
			Steps(p, "PlayMarchSound", "robotWalking", "robotWalkingWithCrate");
			Steps(p, "PlayLadderSound", "robotClimbing");
			r.spineBone = Obj("spine", p).transform;
			r.robotExplodes = Prefab<robotExplosion>("robotExplosion", (e, x) =>
			{
				// Reflection sets element1 to element4 of robotExplosion, each a ParticleSystem on
				// its own child.
				for (int i = 1; i <= 4; i++) typeof(robotExplosion).GetField($"element{i}").SetValue(x, Add<ParticleSystem>(Obj($"element{i}", e)));
			});
			r.robotDebris = Debris("robotDebris");
		});
		l.computerObject = Prefab<computer>("computer", (p, c) =>
		{
			p.collider.isTrigger = true;
			GameObject screen = Obj("screen", p);
			screen.renderer.materials = new[] { new Material { name = "screen" } };
			c.screenObject = screen;
			c.screenObjectScript = Add<computerScreen>(screen);
			c.computerObject = Obj("computerObject", p);
			Add<computerAnimation>(c.computerObject);
			c.flare = Instance(flare, p);
			c.timerIcon = TimerIcon();
		});
		l.wallObject = Prefab<wall>("wall", (p, w) => p.collider.isTrigger = false);
		l.coinObject = Prefab<coin>("coin", (p, c) => { p.collider.isTrigger = true; c.flare = Instance(flare, p); });
		l.triggerObject = Prefab<trigger>("trigger", (p, t) => p.collider.isTrigger = true);
		l.zapperObject = Prefab<electricity>("zapper", (p, e) => p.collider.isTrigger = true);
		l.doorObject = Prefab<door>("door", (p, d) =>
		{
			p.collider.isTrigger = false;
			d.doorPanel = Obj("doorPanel", p);
			Add<doorObject>(d.doorPanel, o => o.door = p);
			// The door's collider goes once the panel is down (or broken) and comes back as it rises.
			Events(d.doorPanel, "doorOpen", 0, (0.4f, "TurnOffCollision"));
			Events(d.doorPanel, "doorClose", 0, (0.1f, "TurnOnCollision"));
			foreach (string side in new[] { "Left", "Right" }) Events(d.doorPanel, "doorBroken" + side, 0, (0f, "TurnOffCollision"));
		});
		// The crusher gets a BoxCollider added here and keeps it as theCollider, instead of having
		// a trigger flag set as the other pieces do.
		l.crusherObject = Prefab<crusher>("crusher", (p, c) => c.theCollider = Add<BoxCollider>(p));
		l.meteorObject = Prefab<meteor>("meteor", (p, m) =>
		{
			p.collider.isTrigger = false;
			m.meteorDebris = Debris("meteorDebris");
		});
		l.treadmillObject = Prefab<movingFloor>("treadmill", (p, f) => p.collider.isTrigger = true);
		l.cradleObject = Prefab<cradle>("cradle");
		l.transporterObject = Prefab<transporter>("transporter", (p, t) =>
		{
			p.collider.isTrigger = true;
			Add<transporterBeam>(Obj("transporterBeam", p));
		});
		l.powerUpObject = Prefab<powerUpIcon>("powerUp", (p, u) =>
		{
			p.collider.isTrigger = true;
			u.flare = Instance(flare, p);
			// The timer power-up is a prefab of its own, with timer and screen children, held by
			// the power-up script.
			u.timerPowerUp = Prefab<powerUpGroup>("timerPowerUp", (g, s) => { s.timerObject = Obj("timerObject", g); s.powerUpScreen = Obj("powerUpScreen", g); });
		});
		l.hammerObject = Prefab<hammer>("hammer", (p, h) => p.collider.isTrigger = true);
		l.magnetObject = Prefab<magnet>("magnet", (p, m) => p.collider.isTrigger = true);
		l.decoyObject = Prefab<decoy>("decoy");
		// For n from 2 to 9 every tube{n}Seg and crates{n}Seg field gets a separate new prefab,
		// all named "tube" or "crateTube": sixteen prefabs, with three more crateTube ones
		// following for top, middle and bottom.
		for (int n = 2; n <= 9; n++)
		{
			typeof(levelManager).GetField($"tube{n}Seg").SetValue(l, Prefab<tubeBeam>("tube"));
			typeof(levelManager).GetField($"crates{n}Seg").SetValue(l, Prefab<crateTube>("crateTube"));
		}
		l.crateTubeTop = Prefab<crateTube>("crateTube");
		l.crateTubeMiddle = Prefab<crateTube>("crateTube");
		l.crateTubeBottom = Prefab<crateTube>("crateTube");
		l.inGameTutorialMenuPrefab = Prefab<inGameTutorialMenu>("inGameTutorialMenu", (p, m) =>
		{
			m.tutorialMenu = Obj("tutorialPanel", p);
			m.tutorialTextObject = Obj("tutorialTextObject", p);
			m.tutorialText = Add<SpriteText>(m.tutorialTextObject);
			// This flare is a separate prefab with flarePulsing, not the shared particle flare
			// above.
			m.flarePrefab = Prefab<flarePulsing>("flare");
			m.arrowPrefab = Prefab<bouncingArrow>("arrow");
		});
		l.tutorialMenuPrefab = Prefab<tutorialMenu>("tutorialMenuPrefab", (p, m) =>
		{
			Obj("tutorialMenu", p);
			// As in UniBillPrefab, the ScreenRaycaster is whatever Prefab put on the object;
			// nothing here adds one.
			m.ScreenRaycasterScript = p.GetComponent<ScreenRaycaster>();
			m.tutorialText = Text("tutorialText", p);
		});
	}
}
