// J22: the HUD and scenery components, the older alternates and the empty classes run in a scene.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	static readonly Type[] scenery =
	{
		typeof(fps), typeof(fps1), typeof(colorIndicator), typeof(bouncingArrow), typeof(particle), typeof(flarePulsing),
		typeof(earth), typeof(spaceship), typeof(cursor), typeof(ObjectSpin), typeof(DustAnimator), typeof(LoopAnimation),
		typeof(AndromedaModelSystem), typeof(animateBeams), typeof(movementTest), typeof(microphone),
		typeof(cameraOld), typeof(cameraOld1), typeof(meteor1), typeof(crusherDemoVersion), typeof(electricityDemoVersion),
		typeof(meteorDemoversion), typeof(crusherObject), typeof(editorCamera), typeof(inGameEditorMenu), typeof(ThirdPersonCamera),
		typeof(adTest), typeof(GUI_adjust), typeof(UniParseTestJS), typeof(z_deletemeFilter), typeof(z_rotationTest),
		typeof(deleteme_fingerTest), typeof(AccountCode), typeof(AccountUpdate), typeof(parseDatabase), typeof(crypto),
		typeof(levelTileIcons), typeof(userLevelMenu), typeof(userSettings), typeof(ads_OLD), typeof(fullGameStatus),
	};

	[Fact]
	public void J22_TheHudAndSceneryComponentsRunAndTheCountersShowAFrameRate()
	{
		using var play = new Play();
		Engine.BeginBuild();
		GameObject[] built = scenery.Select(t => { var go = new GameObject(t.Name); go.AddComponent(t); return go; }).ToArray();
		Scenes.FillBlanks(built);
		Engine.EndBuild();
		play.Do("wait 2");
		Assert.Empty(play.Faults);
		Assert.Equal("50.00", Play.Find("fps").guiText.text);
		Assert.Contains("[text] fpsText: 50.00", play.Lines);
	}
}
