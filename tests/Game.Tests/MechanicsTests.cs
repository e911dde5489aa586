// Crates, devices, robots, power-ups, transporters and hiding, played through the host on
// levels built in the layout format, and the rules they rest on.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Layout;

public class MechanicsTests
{
	/// <summary>A level of the given cells over a floor along row 0, started from the level select.</summary>
	static Play Level(params (int x, int y, int[] cell)[] cells) =>
		new Play().Level("b01l03", Of(Floor(0, 0, 10).Where(f => !cells.Any(c => c.x == f.Item1 && c.y == f.Item2)).Concat(cells).ToArray()));

	static Vector3 At(string name) => Play.Find(name).transform.position;
	static playerController Player => Play.Script<playerController>("player");
	static gc Game => Play.Script<gc>("gameController");
	static robotController[] Robots => Engine.All.Where(o => !Engine.IsPrefab(o)).Select(o => o.GetComponent<robotController>()).Where(r => r != null).ToArray();
	const string Act = "key JoystickButton14";

	[Fact]
	public void ACrateIsCarriedDroppedAndLockedToWinRidesACrateTubeAndExplodesArmed()
	{
		// Player, a crate and a cage of colour 2.
		using var play = Level(Cell(1, 0, 5), Cell(3, 0, 8, 2), Cell(6, 0, 9, 2));
		play.Do("hold RightArrow", "wait 1", "release RightArrow", "contact player crateGroup", Act, "wait 0.5");
		Assert.Equal(Play.Find("crateGroup"), Player.crateOwned);
		play.Do("hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 0.5");
		Assert.Null(Player.crateOwned);
		Assert.Equal(16, At("crateGroup").x);
		play.Do(Act, "wait 0.5", "hold RightArrow", "wait 1", "release RightArrow", "contact player crateCage2", Act, "wait 1");
		Assert.Equal(1, Game.gameStatus);
		Assert.Equal(new Vector3(24, 0, 0), At("crateGroup"));
		// A crate tube going up from row 0 to row 1.
		using var tube = Level(Cell(1, 0, 5), Cell(2, 0, 8), Cell(3, 0, 4, -1, -1, 1), Cell(3, 1, 4, -1, 1, 1), Cell(4, 1, 1));
		tube.Do("hold RightArrow", "wait 0.5", "release RightArrow", "contact player crateGroup", Act, "wait 0.5",
			"hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 1");
		Assert.Equal(new Vector3(12, 7, 0), At("crateGroup"));
		// The arm-crate power-up and a robot coming.
		using var armed = Level(Cell(1, 0, 5), Cell(2, 0, 8), Cell(3, 0, 21), Cell(9, 0, 6, 0, 0, -1));
		armed.Do("hold RightArrow", "wait 0.5", "release RightArrow", "contact player crateGroup", Act, "wait 0.5",
			"hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 0.2");
		Assert.NotNull(Play.Find("crateArmed"));
		armed.Do("contact player robot", "wait 0.1");
		Assert.Null(Play.Find("crateArmed"));
		Assert.Null(Play.Find("robot"));
		Assert.NotNull(Play.Find("robotDebris(Clone)"));
		Assert.Equal(-1, Game.gameStatus);
		// A robot reaching a cage from the next cell, stopped there by the magnet, drops its crate in it; the cage
		// then takes no second crate.
		using var magnet = Level(Cell(0, 0, 9), Cell(1, 0, 5), Cell(2, 0, 8), Cell(3, 0, 25), Cell(4, 0, 9), Cell(7, 0, 8), Cell(10, 0, 6, 0, 0, -1));
		magnet.Do("contact robot crateGroup@28,0", "hold RightArrow", "wait 0.5", "release RightArrow", "contact player crateGroup@8,0", Act, "wait 0.5",
			"hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 0.1", "contact robot crateCage0@16,0", "wait 0.6", "contact robot magnet",
			"wait 0.5", "hold RightArrow", "wait 0.5", "release RightArrow", "contact player crateCage0@16,0", Act, "wait 1");
		Assert.Equal((1, 0), (gc.cratesLocked, Game.gameStatus));
		Assert.Empty(play.Faults.Concat(tube.Faults).Concat(armed.Faults).Concat(magnet.Faults));
	}

	[Fact]
	public void AComputerAndATriggerPlateToggleEveryDeviceOfTheirGroupAndATimedComputerTogglesBack()
	{
		// Group 1: a trigger plate, the player on a 2 s single-use computer, a zapper, a closed door, a crusher, a
		// treadmill, a cradle, a tube going up and a meteor.
		using var play = Level(Cell(0, 0, 13, 1), Cell(1, 0, 507, 1, 2, 1), Cell(2, 0, 14, 1, 0, -1), Cell(3, 0, 15, 1, 0, 1), Cell(4, 0, 16, 1, 0, -1),
			Cell(5, 0, 18, 1, 0, 1), Cell(6, 0, 19, 1), Cell(7, 0, 3, 1, -1, 1), Cell(7, 1, 3, 1, 1, 1), Cell(8, 1, 17, 1, 0, 1));
		float meteorX = At("meteor").x;
		// The colour indicators of the computer's group (green) flash while the player is at it.
		play.Do("contact player computer", "wait 0.1");
		Color indicator = Play.Find("colorIndicator(Clone)").renderer.material.color;
		Assert.True(indicator.r == 0 && indicator.b == 0 && indicator.g > 0 && indicator.g != 0.5f);
		play.Do(Act, "wait 0.1");
		Assert.True(Play.Find("zapper").collider.enabled);
		Assert.True(Play.Find("door/doorPanel").animation.IsPlaying("doorOpen"));
		Assert.True(Play.Script<crusher>("crusher").crusherActive);
		Assert.Equal(-1, gc.tileData[5, 0, 3]);
		Assert.Equal(-1, Play.Script<tubeBeam>("tubeBottom").direction);
		Assert.True(Play.Find("robot").collider.enabled);
		Assert.True(At("meteor").x > meteorX);
		Assert.True(Play.Find("timerIcon(Clone)").activeInHierarchy);
		Assert.Equal(-7, gc.tileData[1, 0, 0]);
		// The open door lets the player through once it is down; the cradle's robot walks off.
		play.Do("wait 1");
		Assert.False(Play.Find("door").collider.enabled);
		Assert.Equal(1, Play.Script<robotController>("robot").robotStatus);
		play.Do("wait 1.2");
		Assert.False(Play.Find("zapper").collider.enabled);
		Assert.True(Play.Find("door/doorPanel").animation.IsPlaying("doorClose"));
		Assert.True(Play.Find("door").collider.enabled);
		Assert.Equal(1, Play.Script<tubeBeam>("tubeBottom").direction);
		Assert.Null(Play.Find("timerIcon(Clone)"));
		play.Do("hold LeftArrow", "wait 0.5", "release LeftArrow", "contact player trigger", "wait 0.1");
		Assert.True(Play.Find("zapper").collider.enabled);
		// Leaving the computer for the next cell stops the flashing of the computer's colour.
		using var leave = Level(Cell(1, 0, 507, 1), Cell(4, 0, 14, 1, 0, -1));
		leave.Do("contact player computer", "hold RightArrow", "wait 0.5", "release RightArrow", "apart player computer", "wait 0.1");
		Assert.Equal(new Color(0, 0.5f, 0), Play.Find("colorIndicator(Clone)").renderer.material.color);
		Assert.Empty(play.Faults.Concat(leave.Faults));
	}

	[Fact]
	public void ARobotPatrolsClimbsTowardThePlayerCatchesHimAndTheOthersCelebrate()
	{
		// A robot walking left, a ladder up to the player and another robot.
		using var play = Level(Cell(3, 0, 6, 0, 0, -1), Cell(4, 1, 5), Cell(5, 0, 2, 0, -1), Cell(5, 1, 2, 0, 1), Cell(6, 1, 6));
		play.Do("wait 0.3", "contact robot floorSideLeft", "apart robot floorSideLeft", "wait 3.2");
		Assert.Equal(20, At("robot").x, 0);
		Assert.True(At("robot").y > 0);
		play.Do("wait 1", "contact robot ladderHalf", "apart robot ladderHalf", "wait 0.2");
		Assert.Equal(7, At("robot").y);
		Assert.True(At("robot").x < 20);
		play.Do("contact robot player", "wait 0.1");
		Assert.Equal(-1, Game.gameStatus);
		Assert.Equal(new[] { 12, 6 }, Robots.Select(r => r.robotStatus));
		// The player on a computer launching a meteor, a zapper turned on and two robots.
		using var deaths = Level(Cell(1, 0, 507, 1), Cell(3, 0, 14, -1, 0, 1), Cell(4, 0, 6), Cell(6, 0, 6), Cell(9, 0, 17, 1, 0, -1));
		deaths.Do("contact robot zapper", "wait 0.1");
		Assert.Single(Robots);
		Assert.NotNull(Play.Find("robotDebris(Clone)/piece1"));
		deaths.Do(Act, "wait 1.1", "contact meteor robot", "wait 0.1");
		Assert.Empty(Robots);
		// A robot lifts a crate, takes it up a ladder (set down at its foot, taken again at its top) and
		// locks it in the cage of its colour: the last one wins the level.
		using var crates = Level(Floor(1, 0, 10).Concat(new[] { Cell(1, 0, 6, 0, 0, 1), Cell(3, 0, 8), Cell(6, 0, 2, 0, -1),
			Cell(6, 1, 2, 0, 1), Cell(8, 1, 9), Cell(10, 1, 5) }).ToArray());
		crates.Do("contact robot crateGroup", "wait 1.2", "apart robot crateGroup");
		Assert.Equal(At("robot"), At("crateGroup"));
		crates.Do("wait 1.5", "contact robot ladderHalf", "apart robot ladderHalf", "wait 1.2");
		Assert.Equal((7, 7), (At("robot").y, At("crateGroup").y));
		crates.Do("contact robot crateCage0", "wait 0.1");
		Assert.Equal(1, Game.gameStatus);
		Assert.Empty(play.Faults.Concat(deaths.Faults).Concat(crates.Faults));
	}

	[Fact]
	public void EachPowerUpTakesEffectAndItsHudCountdownEndsIt()
	{
		// Scare and sleep for 2 s, a hammer, a decoy for 2 s and two robots (the arm-crate power-up is in the crate test).
		using var play = Level(Cell(1, 0, 5), Cell(2, 0, 23, -1, 2), Cell(3, 0, 24, -1, 2), Cell(4, 0, 22), Cell(5, 0, 26, -1, 2), Cell(9, 0, 6), Cell(10, 0, 6));
		void Next(Play p, params string[] then) => p.Do("hold RightArrow", "wait 0.5", "release RightArrow", Act).Do(then);
		Next(play, "wait 0.1");
		Assert.Equal(Play.Find("powerUp"), gc.robotsScared);
		Assert.True(Play.Find("timerPowerUp").activeInHierarchy);
		Next(play, "wait 0.1");
		Assert.Null(gc.robotsScared);
		Assert.NotNull(gc.robotsSleeping);
		Assert.All(Robots, r => Assert.Equal(9, r.robotStatus));
		play.Do("contact player robot", "apart player robot");
		Assert.Equal(0, Game.gameStatus);
		play.Do("wait 2.1");
		Assert.Null(gc.robotsSleeping);
		Assert.Null(Play.Find("timerPowerUp"));
		Assert.All(Robots, r => Assert.Equal(1, r.robotStatus));
		Next(play, "wait 1", "contact robot hammer", "wait 0.5");
		Assert.Equal(13, Robots[0].robotStatus);
		Next(play, "wait 0.1");
		Assert.True(Play.Find("decoy").activeInHierarchy);
		Assert.Equal(5, gc.decoyX);
		play.Do("wait 2.7");
		Assert.Null(gc.decoyActive);
		Assert.Null(Play.Find("decoy"));
		using var magnet = Level(Cell(1, 0, 5), Cell(2, 0, 25), Cell(5, 0, 6));
		Next(magnet, "wait 1", "contact robot magnet", "wait 0.1");
		Assert.Equal(10, Robots[0].robotStatus);
		// A player who stays touching a sleeping robot is caught once it wakes.
		using var caught = Level(Cell(1, 0, 5), Cell(2, 0, 24, -1, 1), Cell(3, 0, 6));
		Next(caught, "wait 0.1", "contact player robot", "wait 0.5");
		Assert.Equal(0, Game.gameStatus);
		caught.Do("wait 1");
		Assert.Equal(-1, Game.gameStatus);
		Assert.Empty(play.Faults.Concat(magnet.Faults).Concat(caught.Faults));
	}

	[Fact]
	public void TheActionOnATransporterTakesThePlayerOutOfTheOtherAndOnAHidingPlaceHeHidesAndComesOut()
	{
		// The player on a transporter, the other one and a hiding place.
		using var play = Level(Cell(1, 0, 520), Cell(5, 0, 20), Cell(6, 0, 12));
		play.Do(Act, "wait 1");
		Assert.Equal((20, 0), (At("player").x, At("player").y));
		play.Do("hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 1");
		Assert.Equal(4.5f, At("player").z, 0.5f);
		Assert.False(Play.Find("player/playerGeo").renderer.enabled);
		play.Do(Act, "wait 1");
		Assert.Equal(new Vector3(24, 0, 0), At("player"));
		Assert.True(Play.Find("player/playerGeo").renderer.enabled);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ProcessComputerPressTogglesTheDevicesOfItsGroupOnly()
	{
		// Group 1: a computer, a trigger plate, a zapper and a closed door; a zapper of group 2.
		using var play = Level(Cell(1, 0, 5), Cell(2, 0, 7, 1), Cell(3, 0, 13, 1, 0, 1), Cell(4, 0, 14, 1, 0, -1), Cell(5, 0, 14, 2, 0, -1), Cell(6, 0, 15, 1, 0, 1));
		Game.ProcessComputerPress(1);
		Assert.Equal(new[] { 0, 1, 1, -1, -1 }, new[] { 2, 3, 4, 5, 6 }.Select(x => gc.tileData[x, 0, 3]));
		Assert.True(gc.tileObject[4, 0].collider.enabled);
		Assert.False(gc.tileObject[5, 0].collider.enabled);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void CheckForCollisionCatchesThePlayerAndRobotsInTheDevicesCellOnly()
	{
		// Crusher (16) and zapper (14) cells beside and on the player and two standing robots.
		using var play = Level(Cell(1, 0, 5), Cell(4, 0, 6), Cell(6, 0, 6));
		Game.CheckForCollision(16, 5, 0);
		Game.CheckForCollision(14, 2, 0);
		play.Do("wait 0.1");
		Assert.Equal(2, Robots.Length);
		Assert.Equal(0, Game.gameStatus);
		Game.CheckForCollision(16, 4, 0);
		Game.CheckForCollision(14, 1, 0);
		play.Do("wait 0.1");
		Assert.Single(Robots);
		Assert.Equal(-1, Game.gameStatus);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ANewerTimedPowerUpEndsTheOlderOneAndReplacesItsHudCountdown()
	{
		// Scare, decoy, sleep and scare again, each for 5 s, taken in turn.
		using var play = Level(Cell(1, 0, 5), Cell(2, 0, 23, -1, 5), Cell(3, 0, 26, -1, 5), Cell(4, 0, 24, -1, 5), Cell(5, 0, 23, -1, 5), Cell(9, 0, 6));
		foreach (int x in new[] { 2, 3, 4, 5 })
		{
			play.Do("hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 0.1");
			Assert.Equal(new[] { x == 2 || x == 5, x == 3, x == 4 }, new[] { gc.robotsScared, gc.decoyActive, gc.robotsSleeping }.Select(o => o == gc.tileObject[x, 0]));
			Assert.Equal(new[] { 9, 11, 10, 9 }[x - 2], Assert.Single(Engine.All, o => o.name == "timerPowerUp" && o.activeInHierarchy).GetComponent<powerUpGroup>().group);
		}
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ACrusherThatGoesClearsThePlayerItBlocked()
	{
		// The player on a computer that brings the crusher beside him down for a second.
		using var play = Level(Cell(1, 0, 507, 1), Cell(2, 0, 16, 1, 0, -1));
		play.Do(Act, "contact player crusher", "wait 1.2", "hold RightArrow", "wait 0.5", "release RightArrow");
		Assert.True(At("player").x > 7);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ARobotLeavingATubesMidwayIsNoLongerCountedInIt()
	{
		// A robot walks to a tube going up through row 1 to the player on row 2.
		using var play = Level(Cell(1, 0, 6, 0, 0, 1), Cell(3, 0, 3, -1, -1, 1), Cell(3, 1, 3, -1, 0, 1), Cell(3, 2, 3, -1, 1, 1), Cell(4, 2, 5));
		play.Do("wait 0.9", "contact robot tubeMidway", "wait 0.2", "apart robot tubeMidway", "wait 1", "contact robot tubeBaseUpper");
		Assert.Equal(14, At("robot").y);
		Assert.Equal(0, typeof(robotController).GetField("touchingPoleMiddle", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Robots[0]));
		Assert.Empty(play.Faults);
	}

	[Theory]
	[InlineData(4, 1, 1)]
	[InlineData(5, 0, -1)]
	public void ARobotCatchingAClimbingPlayerFailsHimOnTheLadder(int robotX, int robotY, int failOnLadder)
	{
		// The player climbs from the ladder's foot; the robot comes down the ladder from above or walks in below.
		using var play = Level(Cell(1, 1, 1), Cell(2, 0, 502, 0, -1), Cell(2, 1, 2, 0, 1), Cell(3, 1, 1), Cell(robotX, robotY, 6, 0, 0, -1));
		play.Do("hold UpArrow", "wait 0.3", "contact robot player", "wait 0.4");
		Assert.Equal(failOnLadder, Game.failOnLadder);
		Assert.Equal(8, At("player").x);
		play.Do("wait 0.7");
		Assert.True(Play.Find("failText").activeInHierarchy);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void OnlyAnActiveCrusherInTheNextColumnCatchesARobot()
	{
		// A robot walks past an idle crusher of group 1 as the player's computer brings down the crusher of group 2.
		using var play = Level(Cell(1, 0, 6, 0, 0, 1), Cell(4, 0, 16, 1, 0, -1), Cell(8, 0, 16, 2, 0, -1), Cell(9, 0, 507, 2));
		play.Do(Act, "wait 0.3");
		Assert.Equal(1, Robots[0].robotStatus);
		Assert.True(At("robot").x > 15);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ATapOnTheTransporterThePlayerStandsOnTransportsHimWithHisCrate()
	{
		// A transporter (the one a tap reaches), a crate and the player on the other transporter.
		using var play = Level(Cell(1, 0, 20), Cell(2, 0, 8), Cell(5, 0, 520));
		play.Do("tap transporter", "wait 1");
		Assert.Equal(20, At("player").x);
		play.Do("hold LeftArrow", "wait 1.5", "release LeftArrow", "contact player crateGroup", Act, "wait 0.5", "hold LeftArrow", "wait 0.5", "release LeftArrow", "tap player", "wait 0.5");
		Assert.NotNull(Player.crateOwned);
		play.Do("tap transporter", "wait 1");
		Assert.Equal(20, At("player").x);
		Assert.NotNull(Player.crateOwned);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void TheHudCountdownsOfComputersAndPowerUpsAreGreyAbove5Seconds()
	{
		// The player on a 10 s computer of a zapper, then a 10 s scare.
		using var play = Level(Cell(1, 0, 507, 1, 10), Cell(2, 0, 23, -1, 10), Cell(4, 0, 14, 1, 0, -1));
		play.Do("contact player computer", Act, "hold RightArrow", "wait 0.5", "release RightArrow", Act, "wait 0.1");
		Assert.Equal(new Color(0.82f, 0.82f, 0.82f), Play.Find("timerIcon(Clone)/timerObject").renderer.material.color);
		Assert.Equal(new Color(0.82f, 0.82f, 0.82f), Play.Find("timerPowerUp/timerObject").renderer.material.color);
		Assert.Empty(play.Faults);
	}
}
