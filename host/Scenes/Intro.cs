// The intro scene: the three cut-scene parts (scene01 the fighters leave the earth, scene02 the
// shuttle flies to the mothership, scene03 the hero and the robots on board), each with its menu
// and continue button, the camera, the music and the loading text; introInput runs them.
using UnityEngine;

public static partial class Scenes
{
	static void Intro()
	{
		// The camera starts at z -94.96704, the same point scene02's dolly is placed at below, so
		// the dolly begins where the camera already stands.
		GameObject camera = MainCamera(0, 1, -94.96704f);
		GameObject click = Obj("click");
		click.audio.clip = Clip("click");
		// The one click object is handed to all three parts' setups below; with playOnAwake off it
		// sounds only when something plays it.
		click.audio.playOnAwake = false;
		GameObject loadingText = Obj("loadingText");
		// The introInput is made first because every part's setup below takes it as
		// introInputScript, and menu2 and menu3 are hung on it before the parts that use them are
		// built.
		introInput input = Add<introInput>(Obj("introInput"), i =>
		{
			i.masterCamera = camera;
			i.musicObject = Music();
			i.loadingText = loadingText;
			i.loadingPercentText = Text("loadingPercentText", loadingText);
		});

		// The parts are built last to first: scene02's setup needs part3 and scene01's needs
		// part2, so this order lets each refer to the next one; only part1 starts active.
		GameObject part3 = Obj("scene03", active: false);
		GameObject player = Obj("player", part3, -8, 16);
		Add<playerMM>(player, p => p.shadow = Obj("playerShadow", player));
		Steps(player, "PlayFootStepSound", "running");
		Steps(player, "PlayLadderSound", "climbing");
		GameObject robot1 = Obj("robot1", part3, -14, 1);
		robot1.transform.eulerAngles = new Vector3(0, 270, 0);
		GameObject robot2 = Obj("robot2", part3, 20, 8.5f);
		GameObject computer = Obj("computer", part3, -12, 7);
		Add<computerIntro>(computer, c => c.buttons = Obj("computerButtons", computer));
		// Above the ship's computer, a hologram floats, turns and flickers.
		GameObject hologram = Obj("hologram", computer, y: 4);
		Add<AndromedaModelSystem>(hologram, h => { h.hologramModel = Obj("hologramModel", hologram); h.rotateSpeed = 1; });
		input.menu3 = Obj("menu3", part3);
		Add<scene03>(part3, s =>
		{
			s.player = player;
			s.robot1 = robot1;
			s.robot2 = robot2;
			// Each crate group is a child of its robot at y 1.5, so the crate moves with the robot
			// that carries it.
			s.crate1Group = Obj("crate1Group", robot1, y: 1.5f);
			s.crate1 = IntroCrate("crate1", s.crate1Group);
			s.crateCage1 = Obj("crateCage1", part3, -8, 1, 2.5f);
			s.crate2Group = Obj("crate2Group", robot2, y: 1.5f);
			s.crate2 = IntroCrate("crate2", s.crate2Group);
			s.crateCage2 = Obj("crateCage2", part3, 8, 8, 2.5f);
			// The cages' core beams scroll.
			var core = new Material { name = "crateCore" };
			// One Material instance goes to both cages and to animateBeams, so whatever
			// animateBeams does to crateCore shows on both cages at once.
			s.crateCage1.renderer.material = s.crateCage2.renderer.material = core;
			Add<animateBeams>(part3, a => a.crateCore = core);
			s.menu = input.menu3;
			s.theText = Text("storyText", input.menu3);
			s.continueButton = Obj("continueButton", part3);
			s.introInputScript = input;
			s.click = click;
		});
		foreach (GameObject robot in new[] { robot1, robot2 })
		{
			Add<robotIntro>(robot);
			Steps(robot, "PlayMarchSound", "robotWalking");
		}

		GameObject part2 = Obj("scene02", active: false);
		input.menu2 = Obj("menu2", part2);
		Add<scene02>(part2, s =>
		{
			s.cameraDolly = camera;
			s.dolly = Obj("dolly", part2, 0, 1, -94.96704f);
			s.cameraTarget = Obj("cameraTarget", part2, 0, 1, -90);
			s.mothership = Obj("mothership", part2, z: -60);
			s.earth = Obj("earth", part2, -10, 0, -40);
			s.shuttle = Obj("shuttle", part2, 3, -1, -82);
			s.shuttle.audio.clip = Clip("shuttle");
			Add<movementTest>(s.shuttle, m => m.movement = 0.5f);
			s.scene03 = part3;
			s.menu = input.menu2;
			s.continueButton = Obj("continueButton", part2);
			s.introInputScript = input;
			s.click = click;
		});

		GameObject part1 = Obj("scene01");
		Add<scene01>(part1, s =>
		{
			s.alienFighter = AlienFighter();
			s.earth = Obj("earth", part1, z: -40);
			Add<ObjectSpin>(s.earth, o => o.DegreesY = -5);
			s.mothershipObject = Obj("mothership", part1, z: -60);
			s.mothershipObject.audio.clip = Clip("mothership");
			s.scene02 = part2;
			s.menu = Obj("menu1", part1);
			s.continueButton = Obj("continueButton", part1);
			s.introInputScript = input;
			s.click = click;
		});
		// The parts are handed to introInput only now, once all three exist.
		input.scene01 = part1;
		input.scene02 = part2;
		input.scene03 = part3;
	}

	/// <summary>A crate of the intro: its core material scrolls (crateIntro).</summary>
	static GameObject IntroCrate(string name, GameObject group)
	{
		GameObject crate = Obj(name, group);
		// Index 0 is the crate material and index 1 the core one.
		crate.renderer.materials = new[] { new Material { name = "crate" }, new Material { name = "core" } };
		Add<crateIntro>(crate);
		return crate;
	}
}
