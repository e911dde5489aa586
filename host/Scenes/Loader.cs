// The loader scene: the level select (levelSelectionMenuGS) with its twenty level tiles, the page
// buttons, the cut-scene page, the section pointers and counters, the level data, and the billing
// and ads prefabs that the menu makes.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A level tile: its number, lock and three stars.</summary>
	static levelSelectButton LevelTile(string name, GameObject parent, float x, float y)
	{
		GameObject tile = Obj(name, parent, x, y);
		return Add<levelSelectButton>(tile, b =>
		{
			b.star1 = Obj("star1", tile);
			b.star2 = Obj("star2", tile);
			b.star3 = Obj("star3", tile);
			b.lockObject = Obj("lock", tile);
			b.levelText = Text("levelText", tile);
			b.backgroundObject = Obj("background", tile);
		});
	}

	/// <summary>A button that flashes while selected.</summary>
	static GameObject FlashingTile(string name, GameObject parent, float x = 0, float y = 0)
	{
		GameObject tile = Obj(name, parent, x, y);
		Add<levelSelectButtonNoStars>(tile, b => b.backgroundObject = Obj("background", tile));
		return tile;
	}

	static void Loader()
	{
		GameObject hud = Obj("HUD_camera", z: -10);
		// The HUD camera is orthographic and tagged MainCamera; it is the only camera this scene
		// makes.
		Add<Camera>(hud, c => c.orthographic = true);
		hud.tag = "MainCamera";
		levelData data = Add<levelData>(Obj("levelData"));
		GameObject music = Music();
		GameObject menuObject = Obj("levelsMenu", hud, z: 5);
		GameObject levelGroup = Obj("levelGroup", menuObject);
		GameObject first = Obj("levels1To10", levelGroup);
		GameObject second = Obj("levels11To20", levelGroup);
		// Five tiles a row: x is -2 + (i-1)%5 and y is 1.5 - (i-1)/5 in integer division, so
		// level07 sits at (-1, 0.5) and level11 at (-2, -0.5); the first ten go under levels1To10,
		// the rest under levels11To20.
		for (int i = 1; i <= 20; i++)
			LevelTile($"level{i:00}", i <= 10 ? first : second, -2 + (i - 1) % 5, 1.5f - (i - 1) / 5);
		GameObject cutscenes = Obj("cutscenesGroup", menuObject, active: false);
		GameObject loadingText = Obj("loadingText", hud, active: false);

		// The AudioSource is put on the menu object before levelSelectionMenuGS is added to the
		// same object.
		Add<AudioSource>(menuObject);
		Add<levelSelectionMenuGS>(menuObject, m =>
		{
			m.HUDcamera = hud.camera;
			m.levelDataScript = data;
			m.levelGroup = levelGroup;
			m.levels1To10 = first;
			m.levels11To20 = second;
			m.levelsBG = Obj("levelsBG", menuObject);
			m.cutscenesGroup = cutscenes;
			m.startingCutsceneTile = FlashingTile("playStartingVideo", cutscenes, -1);
			m.winningCutsceneTile = FlashingTile("playWinningVideo", cutscenes, 1);
			m.winningVidLock = Obj("winningVidLock", m.winningCutsceneTile);
			m.previousGroupTile = FlashingTile("previousGroup", menuObject, -4);
			m.nextGroupTile = FlashingTile("nextGroup", menuObject, 4);
			// This button is made but not stored on the menu script.
			Obj("mainMenuButton", menuObject, -4, 3);
			m.donationButton = Obj("donationButton", menuObject, 4, 3);
			// The thanks button shares the donation button's spot and starts inactive.
			m.thanksButton = Obj("thanksButton", menuObject, 4, 3, active: false);
			m.starsTotalCollectedText = Text("starsTotalCollectedText", menuObject);
			m.starsNeededObject = Obj("starsNeeded", menuObject, active: false);
			m.starsNeededText = Text("starsNeededText", m.starsNeededObject);
			m.playerRankText = Text("playerRankText", menuObject);
			// Reflection fills section1 to section5 StarsText and Pointer; GetField returns null
			// for a name levelSelectionMenuGS lacks, and SetValue on that null then throws, so
			// these field names must stay in step with the script.
			for (int s = 1; s <= 5; s++)
			{
				typeof(levelSelectionMenuGS).GetField($"section{s}StarsText").SetValue(m, Text($"section{s}StarsText", menuObject));
				typeof(levelSelectionMenuGS).GetField($"section{s}Pointer").SetValue(m, Obj($"section{s}Pointer", menuObject));
			}
			m.loadingText = loadingText;
			m.loadingPercentText = Text("loadingPercentText", loadingText);
			m.musicObject = music;
			// Each call builds new ads and billing prefabs for this menu.
			m.adsPrefab = AdsPrefab();
			m.uniBillPrefab = UniBillPrefab();
		});
	}
}
