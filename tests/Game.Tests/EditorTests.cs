// The level editor, upload, accounts, level statistics, and the rules they rest on:
// AddObject's columns, test-play, the upload's empty name and the statistics started by their holders.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test drives the editor or game through Play and checks static game state such as levelData
/// and gc. That state lives across tests, so Editor resets it, and Harness turns off parallel test
/// runs so tests cannot share it at once.
/// </summary>
public class EditorTests
{
	/// <summary>The editor as a new process opens it: no level in memory, the palette on its first page.</summary>
	static Play Editor(params (string, object)[] prefs)
	{
		// levelData is static and outlives the previous test, so without these resets an earlier
		// level or page would carry into this editor.
		levelData.levelActive = false;
		// A fresh all-zero grid: totalX by totalY cells, each with five layers, which is the shape
		// Cell reads back.
		levelData.tileData = new int[levelData.totalX, levelData.totalY, 5];
		// Place's slot numbers count on the first page, so the palette must start there.
		editorSelectionMenu.currentPage = 1;
		// The prefs are written in the Play constructor, so the editor scene already sees them
		// when it starts.
		return new Play(prefs).Start("editor");
	}

	/// <summary>Picks the piece of a slot of the palette's first page and taps it onto the objects named.</summary>
	static string[] Place(int slot, params string[] cells) =>
		new[] { "tap pickButton", $"tap selectTile{slot:00}" }.Concat(cells.Select(c => "tap " + c)).ToArray();

	/// <summary>The smallest winnable level: player, cage, floor and crate along row 4; and its win.</summary>
	static readonly string[] winnable = Place(0, "editorTile0604").Concat(Place(8, "editorTile0704"))
		.Concat(Place(2, "editorTile0804")).Concat(Place(6, "editorTile0904")).ToArray();
	/// <summary>
	/// The act key is JoystickButton14. The crate is picked up at crateGroup and dropped at
	/// crateCage0, and the closing wait of 4 s lets the win finish before the next command.
	/// </summary>
	static readonly string[] win =
	{
		"wait 1", "hold RightArrow", "wait 1.5", "release RightArrow", "contact player crateGroup", "key JoystickButton14", "wait 1",
		"hold LeftArrow", "wait 1", "release LeftArrow", "contact player crateCage0", "key JoystickButton14", "wait 4",
	};

	/// <summary>
	/// All five layers of one cell as an array, so Assert.Equal can compare a whole cell at once.
	/// </summary>
	static int[] Cell(int x, int y) => Enumerable.Range(0, 5).Select(i => levelData.tileData[x, y, i]).ToArray();
	/// <summary>
	/// This is the editor's title line, for example "Level: first     Tested: No", and its text is
	/// built from the saved name and the tested flag.
	/// </summary>
	static string LevelName => Play.Script<SpriteText>("levelNameText").Text;

	[Fact]
	public void PiecesArePlacedTurnedRecolouredGroupedAndRemovedAndTheLevelIsSavedReopenedTestedAndCopied()
	{
		using var play = Editor();
		var ec = Play.Script<editorController>("editorController");
		// The third page has no fourth slot, so selectTile03 stays hidden there.
		play.Do("wait 0.2", "tap pickButton", "tap nextPageButton", "tap nextPageButton");
		Assert.False(Shown("selectTile03"));
		play.Do("tap selectTile02", "tap pickButton", "tap previousPageButton", "tap previousPageButton");
		// Paging back twice after picking slot 2 of the third page keeps that piece selected as
		// currentTile 26.
		Assert.Equal(26, ec.currentTile);
		play.Do(Place(1, "editorTile0202", "robot"));
		Assert.Equal(601, levelData.tileData[2, 2, 0]);
		// The delete tool clears layer 0 and removes the object. tileSelectButton then returns to
		// placing so the next Place works.
		play.Do("tap deleteButton", "tap robot", "tap tileSelectButton");
		Assert.Equal(0, levelData.tileData[2, 2, 0]);
		Assert.Null(GameObject.Find("robot"));
		play.Do(Place(6, "editorTile1202", "crate"));
		// A single crate placement leaves 10 in layer 4, as the imported cell 9,4 shows below. The
		// second tap on the placed crate makes it 11.
		Assert.Equal(11, levelData.tileData[12, 2, 4]);
		// The edit tool acts on the bottom pole only, yet the result reaches both cells of the
		// column.
		play.Do(Place(4, "editorTile1500", "editorTile1501")).Do("tap editButton", "tap poleBottom", "tap groupButton", "tap directionButton");
		// Layer 2 tells bottom (-1) from top (1), and layer 3 reads 1 in both cells after the
		// group and direction taps.
		Assert.Equal(new[] { 3, 0, -1, 1, 0 }, Cell(15, 0));
		Assert.Equal(new[] { 3, 0, 1, 1, 0 }, Cell(15, 1));
		// A pole joined to a pole that carries the player leaves the pole chosen for the next cell.
		play.Do(Place(4, "editorTile1800")).Do(Place(0, "poleHalf@72,0")).Do(Place(4, "editorTile1801", "editorTile2001"));
		// poleHalf@72,0 picks the pole at x 72, which is cell 18, because cells are 4 units wide.
		Assert.Equal((503, 3), (levelData.tileData[18, 0, 0], levelData.tileData[20, 1, 0]));

		// The save goes to slot userLevelData000, which the copy check below reads back.
		play.Do("tap tileSelectButton").Do(winnable).Do("tap menuButton", "tap saveButton", "type first", "tap nameLevelEnterButton");
		// The grid is cleared, so the 501 seen after the restart can only come from the saved
		// level.
		levelData.tileData = new int[levelData.totalX, levelData.totalY, 5];
		play.Start("editor");
		Assert.Equal("Level: first     Tested: No", LevelName);
		Assert.Equal(501, levelData.tileData[6, 4, 0]);
		// The player must win the test play before the Tested flag turns to Yes.
		play.Do("tap playButton").Do(win).Do("tap levelSelectText", "wait 1");
		Assert.Contains("[scene] testLevel", play.Lines);
		Assert.Equal("Level: first     Tested: Yes", LevelName);
		play.Do("tap menuButton", "tap copyButton");
		// Copy prints the saved level string exactly as it is stored.
		Assert.Contains("[clipboard] " + PlayerPrefs.GetString("userLevelData000"), play.Lines);
		Assert.Empty(play.Faults);

		// The copied string, typed into another editor's import field, becomes its level.
		using var other = Editor();
		// Substring(12) drops the 12 characters of "[clipboard] ". Last takes the newest copy if
		// several were printed.
		other.Do("wait 0.2", "tap menuButton", "tap importButton", "type " + play.Lines.Last(l => l.StartsWith("[clipboard] ")).Substring(12),
			"tap importOkButton", "wait 0.2");
		// Cell 9,4 is the crate of winnable, arriving as {1,0,0,0,10}.
		Assert.Equal(new[] { 1, 0, 0, 0, 10 }, Cell(9, 4));
		// Zoomed in, the camera follows a finger dragged over the grid as far as its clamps.
		other.Do("down zoomButton 640 300", "up zoomButton", "down editorTile(Clone)@0,0 640 360", "move editorTile(Clone)@0,0 -3000 -3000",
			"up editorTile(Clone)@0,0");
		// A drag of -3000,-3000 would carry the camera far off the grid, so the camera standing
		// here shows the clamps holding it.
		Vector3 camera = Play.Find("Main Camera").transform.position;
		// Rounding to one decimal keeps float noise out of the comparison.
		Assert.Equal((76.8, 51.1, -33.6), (System.Math.Round(camera.x, 1), System.Math.Round(camera.y, 1), System.Math.Round(camera.z, 1)));
		Assert.Empty(other.Faults);
	}

	[Fact]
	public void TheSavedLevelIsUploadedWithTheUsersNameOnceAndAnEmptyNameIsRefusedWithTheFormBack()
	{
		// Served points GAME_SERVER at an in-process server and puts the old value back when
		// disposed.
		using var served = new Served(GameServer.DefaultAdsSchedule);
		using var play = Editor(("userName", "ann"), ("loggedIn", 1));
		// No level has been saved yet, so the upload is refused, the form stays up and the server
		// stores nothing.
		play.Do("wait 0.2", "tap menuButton", "tap uploadButton", "tap uploadEnterButton", "wait 0.5");
		Assert.True(Shown("uploadLevelMenuItems"));
		Assert.Empty(served.Server.Levels);

		play.Do(winnable).Do("tap menuButton", "tap saveButton", "type first", "tap nameLevelEnterButton");
		// The 4.5 s wait covers the request and the status text that follows it.
		play.Do("tap uploadButton", "tap uploadEnterButton", "wait 4.5");
		Assert.Contains("[text] uploadLevelStatusText: Success! The level is pending review and should be available soon.", play.Lines);
		Assert.False(Shown("uploadLevel"));
		Assert.Equal(new Vector3(1, 1, 1) * 0.005f, Play.Find("editMenu4").transform.localScale);
		// The server files the level under its saved name, with the user taken from the userName
		// pref.
		Assert.Equal("ann", served.Server.Levels["first"].User);
		Assert.Equal(PlayerPrefs.GetString("userLevelData000"), served.Server.Levels["first"].Data);
		// With the server out of reach the upload fails to connect; it is not the last one's success again.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		play.Do("tap uploadButton", "tap uploadEnterButton", "wait 2.5");
		Assert.Contains("[text] uploadLevelStatusText: Can't connect to database.", play.Lines);
		// The server is reachable again, so the refusal below comes from the server itself and not
		// from the connection.
		Environment.SetEnvironmentVariable("GAME_SERVER", served.Server.Url);
		play.Do("tap uploadButton", "tap uploadEnterButton", "wait 2.5");
		// The same name was already taken by the first upload.
		Assert.Contains("[text] uploadLevelStatusText: Level name has already been used.", play.Lines);
		Assert.True(Shown("uploadLevelMenuItems"));
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void AnAccountIsMadeWithMatchingEmailsAndLogsInWithItsEmailAndIsKept()
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		using var play = Editor();
		// The two email fields differ, so the form stops before any request is sent.
		play.Do("wait 0.2", "tap menuButton", "tap newUserButton", "type ann", "tap newUserEmail", "type ann@x.org",
			"tap newUserEmailRepeat", "type ann@y.org", "tap newUserEnterButton");
		Assert.True(Shown("emailsDontMatch"));
		Assert.Empty(served.Server.Accounts);
		play.Do("tap menuButton", "tap newUserButton", "tap newUserName", "type ann", "tap newUserEmail", "type ann@x.org",
			"tap newUserEmailRepeat", "type ann@x.org");
		// With the server out of reach the account fails to connect; the name is not said to be taken.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		// The status line must report the connection, which is not the name-taken message.
		play.Do("tap newUserEnterButton", "wait 2.5");
		Assert.Contains("[text] newUserStatusText: Can't connect to database.", play.Lines);
		Environment.SetEnvironmentVariable("GAME_SERVER", served.Server.Url);
		// The form still holds its entries, so a second tap retries the same account.
		play.Do("tap newUserEnterButton", "wait 2.5");
		Assert.Equal("ann@x.org", served.Server.Accounts["ann"]);
		Assert.Contains("[text] loginText: LOG OUT", play.Lines);
		Assert.False(Shown("newUser"));

		// Setting the pref logs out without the UI, so the login form can be tried from a
		// logged-out state.
		PlayerPrefs.SetInt("loggedIn", 0);
		play.Do("tap loginButton", "tap userLoginName", "type ann", "tap userLoginEmail", "type bad@x.org", "tap loginEnterButton", "wait 2.5");
		Assert.Contains("[text] loginStatusText: Invalid user name and/or email.", play.Lines);
		// A refused login leaves loggedIn unchanged.
		Assert.Equal(0, PlayerPrefs.GetInt("loggedIn"));
		play.Do("tap menuButton", "tap loginButton", "tap userLoginName", "type ann", "tap userLoginEmail", "type ann@x.org",
			"tap loginEnterButton", "wait 1.5");
		Assert.Contains("[text] loginStatusText: Success!", play.Lines);
		// A successful login stores the flag, the name and the email together.
		Assert.Equal((1, "ann", "ann@x.org"), (PlayerPrefs.GetInt("loggedIn"), PlayerPrefs.GetString("userName"), PlayerPrefs.GetString("userEmail")));
		Assert.Empty(play.Faults);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheAccessCheckOfGameAndEditorRefusesAndShowsItsMessage(bool forGame)
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		// The gate stands before the game and the editor, in a scene of its own that the game never loads.
		using var play = new Play().Start(forGame ? "password" : "editorPassword");
		// The typed password is checked against the served server, which refuses it.
		play.Do("wait 0.1", "type letmein", "enter", "wait 1");
		Assert.True(Shown("invalidText"));
		// Only the starting scene is printed, so a refusal loads no other scene.
		Assert.Single(play.Lines, l => l.StartsWith("[scene]"));
		Assert.False(PlayerPrefs.HasKey("databasePassword"));
		// The check prints the server's error code, 0 in this case.
		Assert.Contains("Error code from login verification: 0", play.Lines);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void APlayedLevelSendsItsTimeAndAWonLevelItsStarsAndTime()
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		using var play = new Play().Start("loader");
		play.Do("wait 0.5", "tap level01", "wait 2");
		// Opening a level sends exactly one request, before any play.
		var played = Assert.Single(served.Server.Statistics);
		Assert.Equal(("levelUpdate.php", "01a", "01t"), (played.Page, played.Fields["level"], played.Fields["timeLevel"]));
		play.Do("hold RightArrow", "wait 5", "release RightArrow", "contact player crateGroup", "key JoystickButton14", "wait 1",
			"hold LeftArrow", "wait 2.5", "release LeftArrow", "contact player crateCage0", "key JoystickButton14", "wait 3");
		var won = served.Server.Statistics.Last();
		// A win goes to a second page with the star count, 3 in this case, beside the time fields.
		Assert.Equal(("levelUpdate2.php", "01c", "01s", "3", "01t"),
			(won.Page, won.Fields["level"], won.Fields["starsLevel"], won.Fields["stars"], won.Fields["timeLevel"]));
		// The time played, about 11 s here, not the clock at the level's start.
		Assert.InRange(int.Parse(won.Fields["time"]), 9, 13);
	}

	[Theory]
	[InlineData(3, 2, "ladderHalf")]
	[InlineData(4, 3, "poleHalf")]
	[InlineData(5, 4, "tubeTop")]
	public void LaddersPolesAndTubesPlacedAboveAndBelowJoinIntoOneColumnThatEndsAgainWhenItsTopGoes(int slot, int code, string top)
	{
		using var play = Editor();
		// The cells are placed bottom, top and then middle, so the middle one has to join two
		// parts that are already placed.
		play.Do(Place(slot, "editorTile0400", "editorTile0402", "editorTile0401"));
		// Column parts in layer 2: -1 bottom, 0 middle, 1 top, 2 alone.
		int[] Column() => new[] { 0, 1, 2 }.SelectMany(y => new[] { levelData.tileData[4, y, 0], levelData.tileData[4, y, 2] }).ToArray();
		Assert.Equal(new[] { code, -1, code, 0, code, 1 }, Column());
		play.Do("tap deleteButton", "tap " + top);
		// Deleting the top turns the middle into the top (1) and empties cell 2's layer 0. Take(5)
		// leaves out that cell's layer 2.
		Assert.Equal(new[] { code, -1, code, 1, 0 }, Column().Take(5));
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void TestPlayNeedsAPlayerMarksTheLevelUntestedUntilWonAndSendsNoStatistics()
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		// The prefs claim a tested level and a current level, and test play must override both.
		using var play = Editor(("levelTested", 1), ("currentLevel", "b01l01"));
		// With no player on the grid, play does not start the testLevel scene.
		play.Do("wait 0.2", "tap playButton", "wait 0.5");
		Assert.DoesNotContain("[scene] testLevel", play.Lines);
		play.Do(winnable).Do("tap playButton", "wait 1");
		Assert.Contains("[scene] testLevel", play.Lines);
		// Test play marks the editor as in use and the level as active.
		Assert.Equal(("true", true), (PlayerPrefs.GetString("editorInUse"), levelData.levelActive));
		play.Do("tap pauseButton", "tap levelSelectText", "wait 1");
		Assert.Equal("Level: [unsaved]     Tested: No", LevelName);
		// The level built in the editor survives the trip to test play and back.
		Assert.Equal(501, levelData.tileData[6, 4, 0]);
		play.Do("tap playButton").Do(win);
		// Wins in test play are not reported to the server.
		Assert.Empty(served.Server.Statistics);
		Assert.Empty(play.Faults);
	}
}
