// The mainMenu scene: the menu and its buttons, the options menu and credits panel, the player on
// his ladder (playerMM), the logo, the music, and the billing and ads prefabs that the menu makes.
using UnityEngine;

public static partial class Scenes
{
	static GameObject MainCamera(float x, float y, float z)
	{
		// Tagged MainCamera so Camera.main finds it; callers keep the GameObject and read its
		// camera property where a script wants the Camera itself.
		GameObject camera = Obj("Main Camera", x: x, y: y, z: z);
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		return camera;
	}

	static GameObject Music()
	{
		GameObject music = Obj("music");
		// Only the clip is set here; MainMenu and TestLevel turn playOnAwake off afterwards, while
		// Intro leaves it as Music gave it.
		music.audio.clip = Clip("music");
		return music;
	}

	static void MainMenu()
	{
		GameObject camera = MainCamera(0.29f, 3, -10);
		GameObject music = Music();
		music.audio.playOnAwake = false;
		joystick pad = Add<joystick>(Obj("joystick"));

		// The player stands at x -8; only the ladder sound is hooked up here, not footsteps.
		GameObject player = Obj("player", x: -8);
		GameObject shadow = Obj("playerShadow", player);
		Steps(player, "PlayLadderSound", "climbing");
		GameObject loadingText = Obj("loadingText", active: false);
		Add<playerMM>(player, p =>
		{
			p.shadow = shadow;
			p.loadingText = loadingText;
			p.loadingPercentText = Text("loadingPercentText", loadingText);
		});

		// Options and credits are children of the camera at z 2 and start inactive, so they move
		// with the camera.
		GameObject optionsObject = Obj("optionsMenu", camera, z: 2, active: false);
		GameObject creditsObject = Obj("creditsMenu", camera, z: 2, active: false);
		GameObject menuObject = Obj("mainMenu");
		GameObject buttons = Obj("buttonGroup", menuObject);

		Add<optionsMenu>(optionsObject, o =>
		{
			o.musicText = Text("musicText", optionsObject, "MUSIC");
			o.musicOnOffText = Text("musicOnOffText", optionsObject);
			// creditsObject is the CREDITS text's object, while the credits panel itself goes to
			// creditsMenu.
			o.creditsObject = Text("creditsText", optionsObject, "CREDITS").gameObject;
			Text("doneText", optionsObject, "DONE");
			o.musicObject = music;
			o.mainMenu = menuObject;
			o.creditsMenu = creditsObject;
			o.joystick = pad;
			o.theCamera = camera.camera;
		});
		Add<credits>(creditsObject, c =>
		{
			Text("creditsDoneText", creditsObject, "DONE");
			c.optionsMenu = optionsObject;
			c.theCamera = camera.camera;
		});

		Add<mainMenu>(menuObject, m =>
		{
			m.buttonGroup = buttons;
			m.playButton = Obj("playButton", buttons);
			m.optionsButton = Obj("mmOptionsButton", buttons, y: -1);
			m.donationButton = Obj("donationButton", buttons, y: -2);
			// Same spot as the donation button, inactive at first.
			m.thanksButton = Obj("thanksButton", buttons, y: -2, active: false);
			m.moreGamesButton = Obj("moreGamesButton", buttons, y: -3);
			m.quitButton = Obj("quitButton", buttons, y: -4);
			m.logo = Obj("logo", y: 5);
			Add<logo>(m.logo, l => l.initialDirection = 1);
			m.cameraObject = camera;
			m.theCamera = camera.camera;
			// The same music object goes to both music and musicObject.
			m.music = music;
			m.musicObject = music;
			m.player = player;
			m.playerShadow = shadow;
			m.optionsMenu = optionsObject;
			m.quitMenu = Obj("quitMenu", active: false);
			Add<quitMenu>(m.quitMenu, q => q.joystick = pad);
			m.joystick = pad;
			m.fullGameStatus = Add<fullGameStatus>(Obj("fullGameStatus"));
			m.adsPrefab = AdsPrefab();
			m.uniBillPrefab = UniBillPrefab();
		});
	}

	/// <summary>The billing object that the menus make once and keep: its donation page and messages.</summary>
	static GameObject UniBillPrefab()
	{
		GameObject prefab = Prefab("uniBill");
		Add<uniBill>(prefab, u =>
		{
			// The ScreenRaycaster is whatever Prefab("uniBill") put on the object; nothing in this
			// method adds one.
			u.ScreenRaycasterScript = prefab.GetComponent<ScreenRaycaster>();
			u.donationPage = Obj("donationPage", prefab, active: false);
			// For each of the four names the loop makes a donate button, a hidden thanks button
			// and a hidden menu, and sets them by reflection: for "03" the fields are
			// donate_03button, donate_03ThanksButton and donation03Menu, which must exist on
			// uniBill or SetValue on the null FieldInfo throws.
			foreach (string name in new[] { "01", "03", "10", "20" })
			{
				GameObject button = Obj("donate_" + name, u.donationPage);
				GameObject thanks = Obj("thanks_" + name, u.donationPage, active: false);
				typeof(uniBill).GetField($"donate_{name}button").SetValue(u, button);
				typeof(uniBill).GetField($"donate_{name}ThanksButton").SetValue(u, thanks);
				GameObject menu = Obj($"donation{name}Menu", prefab, active: false);
				// These two buttons in each menu are not stored on uniBill.
				Obj($"donation{name}Button", menu);
				Obj($"donation{name}VideoButton", menu);
				typeof(uniBill).GetField($"donation{name}Menu").SetValue(u, menu);
			}
			Obj("restoreDonation", u.donationPage);
			Obj("cancelDonationPage", u.donationPage);
			u.storeContactFailedMessage = Obj("storeContactFailedMessage", prefab, active: false);
			Obj("storeContactFailedButton", u.storeContactFailedMessage);
			u.donationFailedMessage = Obj("donationFailedMessage", prefab, active: false);
			Obj("donationFailedButton", u.donationFailedMessage);
			u.processingMessage = Obj("processingMessage", prefab, active: false);
			u.superThanksMenu = Obj("superThanksMenu", prefab, active: false);
			Obj("superThanksVideoButton", u.superThanksMenu);
		});
		return prefab;
	}

	static GameObject AdsPrefab()
	{
		GameObject prefab = Prefab("ads");
		// The UnityAds object is a prefab of its own, referenced from the ads prefab through its
		// GameObject.
		Add<ads>(prefab, a => a.unityAdsPrefab = Add<UnityAds>(Prefab("UnityAds")).gameObject);
		return prefab;
	}
}
