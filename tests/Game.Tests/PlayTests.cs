// Level build, player control, win and lose, pause and level flow, and the rules they
// rest on: the win menu's stars, the unlock, the solution's run-length form, the layout's packed codes.
using System.Linq;
using UnityEngine;
using Xunit;
using static Layout;

public class PlayTests
{
	/// <summary>
	/// Looked up on every use rather than cached, so after a restart or level change it returns the
	/// new scene's controller.
	/// </summary>
	static gc Game => Play.Script<gc>("gameController");
	/// <summary>
	/// Found by name on each access, which keeps it valid after a level is rebuilt.
	/// </summary>
	static GameObject Player => GameObject.Find("player");

	/// <summary>Player at column 2, a crate at 3 and its cage at 4 on row 1, and the coins asked for.</summary>
	static string ShortLevel(params int[] coinColumns) => Of(Floor(1, 1, 9)
		.Append(Cell(2, 1, 501)).Append(Cell(3, 1, 8, 0)).Append(Cell(4, 1, 9, 0))
		.Concat(coinColumns.Select(x => Cell(x, 1, 11))).ToArray());

	/// <summary>Picks up the crate beside the player and locks it in the cage to its right.</summary>
	static void LockTheCrate(Play play) => play.Do("contact player crateGroup", "key JoystickButton14", "wait 0.6",
		"hold RightArrow", "wait 1", "release RightArrow", "contact player crateCage0", "key JoystickButton14", "wait 3");

	[Fact]
	public void TheStoredLayoutBecomesTheLevelWithItsCounterEdgesAndTutorials()
	{
		// Loads level01 from the loader's stored layout. The checks show that a tile spans 4 units
		// across and 7 up: the player at (24, 28) sits on column 6, row 4.
		using var play = new Play().Start("loader").Do("wait 0.2", "tap level01", "wait 1.5");
		Assert.Equal(9, gc.tileData[11, 4, 0]);
		Assert.Equal("crateCage0", gc.tileObject[11, 4].name);
		Assert.Equal(1, gc.tileData[6, 4, 0]);
		Assert.Equal(new Vector3(24, 28, 0), Player.transform.position);
		Assert.Contains("[text] lockedText: 1 TO GO", play.Lines);
		// The floor's side edges are expected at x 20 and 68.
		Assert.Contains(Engine.All, o => o.name == "floorSideLeft" && o.transform.position.x == 20);
		Assert.Contains(Engine.All, o => o.name == "floorSideRight" && o.transform.position.x == 68);
		Assert.NotNull(Play.Find("inGameTutorialMenu(Clone)"));

		// Two cages of type 9 give the counter "2 TO GO". The cells of type 7 and 15 become the
		// computer and door objects. b01l04 is expected to open the full tutorial menu rather than
		// the in-game one.
		play.Level("b01l04", Of(Floor(2, 0, 6).Append(Cell(1, 2, 501)).Append(Cell(2, 2, 9, 1)).Append(Cell(3, 2, 9, 2))
			.Append(Cell(4, 2, 7, 3)).Append(Cell(5, 2, 15, 3, 0, 1)).ToArray()));
		Assert.Contains("[text] lockedText: 2 TO GO", play.Lines);
		Assert.Equal("computer", gc.tileObject[4, 2].name);
		Assert.Equal("door", gc.tileObject[5, 2].name);
		Assert.NotNull(Play.Find("tutorialMenuPrefab(Clone)"));
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void KeysAndThePadMoveThePlayerOnFloorsLaddersAndTubesTheZoomBarZoomsAndTheCameraFollows()
	{
		// Floors on rows 1 and 2, with a ladder at column 5 and a tube at column 8, both spanning
		// those rows. The player starts at column 2, x 8.
		using var play = new Play().Level("b01l05", Of(Floor(1, 0, 12).Concat(Floor(2, 0, 12))
			.Append(Cell(2, 1, 501)).Append(Cell(5, 1, 2, 0, -1)).Append(Cell(5, 2, 2, 0, 1))
			.Append(Cell(8, 1, 3, 0, -1, 1)).Append(Cell(8, 2, 3, 0, 1, 1)).ToArray()));
		float cameraX = Play.Find("Main Camera").transform.position.x;
		// About 1.5 s of walking carries the player from x 8 to x 20, the ladder's column 5.
		play.Do("hold RightArrow", "wait 1.5", "release RightArrow");
		Assert.Equal(20, Player.transform.position.x, 0);
		play.Do("hold UpArrow", "wait 2", "release UpArrow");
		// Climbing ends on row 2, y 14; stepping down the ladder returns to row 1, y 7.
		Assert.Equal(14, Player.transform.position.y, 1);
		play.Do("contact player ladderHalf", "hold DownArrow", "wait 2", "release DownArrow");
		Assert.Equal(7, Player.transform.position.y, 1);
		// The finger on the pad slides off it and keeps its direction.
		play.Do("down controllerButton3");
		// The finger is moved to the screen origin, outside the pad button.
		FingerGestures.Move(null, new Vector2(0, 0));
		play.Do("wait 1.5", "up controllerButton3", "down controllerButton1", "wait 0.5");
		// The test expects the player to climb after controllerButton1 goes down.
		Assert.True(Player.transform.position.y > 8);
		play.Do("wait 1.5", "contact player tubeBaseUpper", "up controllerButton1", "wait 0.2");
		// Leaving the tube at column 8, row 2 puts the player at (32, 14).
		Assert.Equal(new Vector3(32, 14, 0), Player.transform.position);
		Assert.True(Play.Find("Main Camera").transform.position.x > cameraX);
		play.Do("down zoomBar 20 300", "up zoomBar");
		// A drag to 300 on the zoom bar is expected to give a zoomScale near 0.84.
		Assert.Equal(0.84f, Play.Find("Main Camera").GetComponent<camera>().zoomScale, 2);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ATapActsOnWhatThePlayerStandsBy()
	{
		using var play = new Play().Level("b01l05", ShortLevel());
		// A tap on the floor while touching the crate is expected to pick the crate up, so
		// crateOwned holds the crate group.
		play.Do("contact player crateGroup", "tap floor", "wait 0.6");
		Assert.Same(Play.Find("crateGroup"), Player.GetComponent<playerController>().crateOwned);
	}

	[Fact]
	public void WinningGivesStarsByTheCoinsAndUnlocksAndLosingShowsATip()
	{
		// Two coins at columns 7 and 8. One is collected, so half the coins gives 2 stars.
		using var play = new Play().Level("b01l05", ShortLevel(7, 8));
		play.Do("contact player coin");
		LockTheCrate(play);
		Assert.Equal(2, PlayerPrefs.GetInt("b01l05stars"));
		// Winning b01l05 raises highestLevel to 6.
		Assert.Equal(6, PlayerPrefs.GetInt("highestLevel"));
		Assert.True(Play.Find("greatText").activeInHierarchy);
		Assert.Equal(0f, Play.Find("winStar3").transform.localScale.x);
		Assert.True(Play.Find("nextLevelButton").activeInHierarchy);
		Assert.Equal("winMusic", Play.Find("music").audio.clip.name);

		play.Level("b01l05", Of(Floor(1, 1, 9).Append(Cell(2, 1, 501)).Append(Cell(6, 1, -601)).ToArray()));
		// The first Escape pauses mid-fall and the second resumes it, so the fall animation is
		// expected back at speed 1.
		play.Do("contact player robot", "key Escape", "wait 0.1", "key Escape", "wait 0.1");
		Assert.Equal(1, Player.animation["playerSlammedAndKickedAway_freeFalling"].speed);
		play.Do("wait 2.5");
		// A gameStatus of -1 marks the lost state.
		Assert.Equal(-1, Game.gameStatus);
		Assert.True(Play.Find("failText").activeInHierarchy);
		Assert.True(Play.Find("retryLevelButton").activeInHierarchy);
		Assert.Contains(play.Lines, l => l.StartsWith("[text] tipText: "));
		Assert.Equal("failMusic", Play.Find("music").audio.clip.name);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void PauseContinueRestartRetryNextLevelAndLevelSelect()
	{
		using var play = new Play().Level("b01l05", ShortLevel());
		play.Do("tap pauseButton");
		Assert.True(gc.gameplayPaused);
		Assert.True(Play.Find("inGameMenu").activeInHierarchy);
		// The continue tap resumes play and the following Escape pauses again. Escape toggles the
		// pause.
		play.Do("tap continueText", "key Escape");
		Assert.True(gc.gameplayPaused);
		play.Do("key Escape");
		Assert.False(gc.gameplayPaused);
		// Clear drops the logged lines, so the scene checks below see only lines from the steps
		// after it.
		play.Clear();
		play.Do("tap pauseButton", "tap restartLevelText", "wait 1.5");
		Assert.Contains("[scene] testLevel", play.Lines);
		// A restart logs an analytics event named after the level.
		Assert.Contains("[flurry] event b01l05", play.Lines);
		LockTheCrate(play);
		// A stored layout for b01l06 gives the next-level button a level to load.
		PlayerPrefs.SetString("b01l06", ShortLevel());
		play.Clear();
		play.Do("tap nextLevelButton", "wait 0.1");
		Assert.Contains("[scene] testLevel", play.Lines);
		Assert.Equal("b01l06", PlayerPrefs.GetString("currentLevel"));
		play.Clear();
		play.Do("tap pauseButton", "tap levelSelectText", "wait 0.1");
		Assert.Contains("[scene] loader", play.Lines);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void ShowSolutionRestartsTheLevelAndPlaysTheStoredSolutionUntilAKeyTakesOver()
	{
		// The seeded solution holds 50 entries of 8 and then 50 of 0. Played back, it moves the
		// player from x 8 to x 16.
		using var play = new Play(("s_b01l05", "-50,8,-50,0,")).Level("b01l05", ShortLevel());
		play.Do("tap pauseButton", "tap showSolutionText", "wait 0.1");
		Assert.Contains("[scene] testLevel", play.Lines);
		Assert.True(gc.solutionUsed);
		play.Do("wait 1", "wait 1");
		Assert.Equal(16, Player.transform.position.x, 0);
		Assert.True(Player.GetComponent<playerController>().playingSolution);
		play.Do("key LeftArrow");
		Assert.False(Player.GetComponent<playerController>().playingSolution);
	}

	[Theory]
	[InlineData(new[] { 7, 8 }, 2, 0, 3)]
	[InlineData(new[] { 7, 8 }, 0, 0, 1)]
	[InlineData(new[] { 7, 8 }, 0, 3, 3)]
	public void TheWinMenuGivesStarsByTheShareOfCoinsAndNeverLowersThem(int[] coins, int collected, int before, int stars)
	{
		using var play = new Play(("b01l05stars", before)).Level("b01l05", ShortLevel(coins));
		// Each contact is followed by apart, so that every coin is a fresh touch.
		for (int i = 0; i < collected; i++) play.Do("contact player coin", "apart player coin");
		LockTheCrate(play);
		Assert.Equal(stars, PlayerPrefs.GetInt("b01l05stars"));
	}

	[Theory]
	[InlineData("b01l05", 5, 0, 0, 6)]
	[InlineData("b01l20", 20, 27, 0, 21)]
	[InlineData("b01l20", 20, 26, 0, 20)]
	[InlineData("userLevel", 5, 0, 0, 5)]
	public void AWinUnlocksTheNextLevelExceptAtAStarGateOrACustomLevel(string level, int highest, int totalStars, int oldStars, int unlocked)
	{
		using var play = new Play().Level("b01l05", ShortLevel());
		PlayerPrefs.SetString("currentLevel", level);
		PlayerPrefs.SetInt("highestLevel", highest);
		PlayerPrefs.SetInt("totalStars", totalStars);
		// The unlock rule is called directly, after the level is built, using the prefs set just
		// above.
		Game.UnlockLevelCheck(oldStars);
		Assert.Equal(unlocked, PlayerPrefs.GetInt("highestLevel"));
	}

	[Fact]
	public void ThePlayedSolutionIsRecordedRunLengthEncoded()
	{
		using var play = new Play().Level("b01l05", ShortLevel());
		// The recording is kept under solution once editorInUse is set.
		PlayerPrefs.SetString("editorInUse", "true");
		var player = Player.GetComponent<playerController>();
		player.playbackRecording = "5,5,5,2,0,";
		player.CompressSolution();
		// A run is written as its negated length followed by the value. Here "5,5,5" becomes
		// "-3,5", and the single 2 and 0 are copied as they are.
		Assert.Equal("-3,5,2,0,", PlayerPrefs.GetString("solution"));
		player.playbackRecording = "";
		LockTheCrate(play);
		// Locking the crate records runs of 31 and 51 frames along with lone 16 entries. The 51
		// eights are the held right arrow.
		Assert.Equal("-2,0,16,-31,0,-51,8,-2,0,16,", PlayerPrefs.GetString("solution"));
	}

	[Fact]
	public void PackedCodesPutThePlayerRobotsCoinsAndCratesOnTheirTiles()
	{
		using var play = new Play().Level("b01l05", Of(Floor(1, 0, 12).Concat(Floor(3, 0, 12)).Concat(Floor(5, 0, 12))
			.Append(Cell(2, 1, 501)).Append(Cell(6, 3, 601)).Append(Cell(6, 5, -601)).Append(Cell(8, 1, 1101))
			.Append(Cell(10, 1, 1, 0, 0, 0, 14)).ToArray()));
		// The player code at column 2, row 1 puts the player at (8, 7).
		Assert.Equal(new Vector3(8, 7, 0), Player.transform.position);
		var robots = Play.Find("robotGroup").transform.Cast<Transform>().OrderBy(t => t.position.y).Select(t => t.GetComponent<robotController>()).ToArray();
		// Ordered by height, the robot from 601 faces right (1) and the one from -601 faces left
		// (-1).
		Assert.Equal(new[] { 1, -1 }, robots.Select(r => r.directionHoriz));
		Assert.Equal(1, gc.coins);
		// After the coin is placed, its tile reads 1 in tileData.
		Assert.Equal(1, gc.tileData[8, 1, 0]);
		Assert.Equal(4, Play.Script<crateGroup>("crateGroup").group);
		// The crate at column 10 sits at x 40, and its packed value is expected to yield group 4.
		Assert.Equal(new Vector3(40, 7, 0), Play.Find("crateGroup").transform.position);
	}
}
