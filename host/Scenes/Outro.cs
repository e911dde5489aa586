// The outro scene: the mothership with the player and the tube on board (scene1), the cheering
// earth (scene2), the four story menus and the continue message, the ship's flight path, the
// camera, music and loading text; outro runs them.
using UnityEngine;

public static partial class Scenes
{
	static void Outro()
	{
		GameObject camera = MainCamera(-6.309478f, 0.5122417f, -74.77272f);
		GameObject music = Music();
		music.SetActive(false);
		GameObject cheers = Obj("cheers");
		cheers.audio.clip = Clip("cheers");
		cheers.audio.playOnAwake = false;
		GameObject loading = Obj("loadingObject", active: false);
		GameObject scene1 = Obj("scene1");
		GameObject mothership = Obj("mothership", scene1, -7.61f, 0.5f, 5.85f);
		mothership.audio.clip = Clip("mothership");
		GameObject player = Obj("player", mothership, -0.3f, 0.2f);
		player.audio.clip = Clip("tube");
		player.audio.playOnAwake = false;
		GameObject tube = Obj("tube", mothership, -0.198f, 2.8f);
		Add<tubeBeamOutro>(tube, t => t.tube = tube);
		Add<iTweenPath>(Obj("shipPath"), p =>
		{
			p.pathName = "shipPath";
			p.nodes = new[] { new Vector3(-7, 3, 10), new Vector3(0, 8, 30), new Vector3(10, 15, 60) };
		});
		GameObject continueMessage = Obj("continueMessage", camera, z: 2);
		Obj("continueButton", continueMessage);

		GameObject outroObject = Obj("outro");
		Add<outro>(outroObject, o =>
		{
			o.scene1 = scene1;
			o.scene2 = Obj("scene2");
			o.sky = Obj("sky", o.scene2);
			// The cheering crowd runs on the spot: its Animation plays its default clip, "run", by itself.
			GameObject crowd = Obj("crowd", o.scene2);
			crowd.animation.clip = Events(crowd, "run", 0);
			Add<LoopAnimation>(crowd);
			o.mothership = mothership;
			o.player = player;
			o.tube = tube;
			o.cameraObject = camera;
			o.menu1 = Obj("menu1", camera, z: 2);
			o.menu2 = Obj("menu2", camera, z: 2);
			o.menu3 = Obj("menu3", camera, z: 2);
			o.menu4 = Obj("menu4", camera, z: 2);
			o.continueMessage = continueMessage;
			o.musicObject = music;
			o.cheersObject = cheers;
			o.loadingObject = loading;
			o.loadingText = Text("loadingText", loading);
			o.joystick = Add<joystick>(Obj("joystick"));
		});
	}
}
