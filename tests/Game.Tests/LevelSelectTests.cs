// The level select, with the rules it rests on: locks and stars,
// the star gates, and the layout parse.
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class LevelSelectTests
{
	[Fact]
	public void AnUnlockedTileLoadsItsLayoutAndStartsTheLevelAndALockedOneDoesNothing()
	{
		using var play = new Play().Start("loader");
		play.Do("wait 0.5", "tap level02");
		// With the default prefs level02 is locked, so tapping it loads nothing, while level01 is
		// open and loads testLevel with b01l01 as the current level.
		Assert.DoesNotContain("[scene] testLevel", play.Lines);
		play.Do("tap level01", "wait 0.1");
		Assert.Contains("[scene] testLevel", play.Lines);
		Assert.Equal("b01l01", PlayerPrefs.GetString("currentLevel"));
		Assert.Equal(501, levelData.tileData[6, 4, 0]);
		Assert.Equal(9, levelData.tileData[11, 4, 0]);
		Assert.Equal(8, levelData.tileData[16, 4, 0]);
	}

	[Fact]
	public void PagesTurnAndTheCutSceneAndMainMenuTilesLoadTheirScenes()
	{
		using var play = new Play(("highestLevel", 91)).Start("loader");
		play.Do("wait 0.5", "tap nextGroup");
		Assert.Equal(2, Play.Script<levelSelectionMenuGS>("levelsMenu").levelPage);
		// Level pages hold twenty tiles from page 1 on, so page 2 opens at level 21.
		Assert.Contains("[text] levelText: 21", play.Lines);
		play.Do("tap previousGroup", "tap previousGroup");
		Assert.True(Shown("cutscenesGroup"));
		Assert.False(Shown("levelGroup"));
		// The last page has ten tiles, whichever way it is reached; the other level pages twenty.
		play.Do("tap previousGroup");
		Assert.False(Shown("levels11To20"));
		// From the cut-scene page, previousGroup wrapped to the last level page, and five
		// nextGroup taps go round through the cut-scene page to page 4.
		play.Do("tap nextGroup", "tap nextGroup", "tap nextGroup", "tap nextGroup", "tap nextGroup");
		Assert.True(Shown("levels11To20"));
		play.Do("tap nextGroup");
		Assert.Equal(5, Play.Script<levelSelectionMenuGS>("levelsMenu").levelPage);
		Assert.False(Shown("levels11To20"));
		// One more nextGroup from page 5 wraps back to the cut-scene page, where playWinningVideo
		// is.
		play.Do("tap nextGroup");
		play.Do("tap playWinningVideo", "wait 0.1");
		Assert.Contains("[scene] outro", play.Lines);
		// Restarting the loader starts again on page 1, so one previousGroup reaches the cut-scene
		// page.
		play.Start("loader").Do("wait 0.5", "tap previousGroup", "tap playStartingVideo", "wait 0.1");
		Assert.Contains("[scene] intro", play.Lines);
		play.Start("loader").Do("wait 0.5", "tap mainMenuButton", "wait 0.1");
		Assert.Contains("[scene] mainMenu", play.Lines);
	}

	[Fact]
	public void TilesShowTheirStarsAndALockAboveTheHighestLevel()
	{
		using var play = new Play(("highestLevel", 3), ("b01l01stars", 3), ("b01l02stars", 1)).Start("loader");
		Assert.True(Shown("level01/star3"));
		Assert.True(Shown("level02/star1"));
		Assert.False(Shown("level02/star2"));
		Assert.False(Shown("level03/star1"));
		Assert.False(Shown("level03/lock"));
		Assert.True(Shown("level04/lock"));
		// The total is summed over the stored bNNlNNstars values: 3 + 1 = 4.
		Assert.Contains("[text] starsTotalCollectedText: 4", play.Lines);
	}

	[Theory]
	[InlineData(20, 30, 21)]
	[InlineData(20, 29, 20)]
	[InlineData(40, 60, 41)]
	[InlineData(19, 60, 19)]
	public void TheStarGateOpensTheNextSectionOnlyFromItsLastLevelWithEnoughStars(int highest, int stars, int stored)
	{
		// Stars are spread three per level from b01l01 on, the last level taking the remainder: 29
		// stars gives (29 + 2) / 3 = 10 levels, nine holding 3 and level 10 holding 29 % 3 = 2.
		var prefs = new (string, object)[] { ("highestLevel", highest) }
			.Concat(Enumerable.Range(1, (stars + 2) / 3).Select(i => ($"b01l{i:00}stars", (object)(i * 3 <= stars ? 3 : stars % 3)))).ToArray();
		using var play = new Play(prefs).Start("loader");
		Assert.Equal(stars, PlayerPrefs.GetInt("totalStars"));
		// Level 20 with 30 stars opens level 21 and with 29 does not; level 40 with 60 opens 41;
		// level 19 stays at 19 even with 60 stars.
		Assert.Equal(stored, PlayerPrefs.GetInt("highestLevel"));
	}

	[Fact]
	public void TheLayoutParsePutsEachValueInItsCell()
	{
		string layout = string.Concat(Enumerable.Range(0, 23 * 9 * 5).Select(i => i + ","));
		using var play = new Play(("b01l05", layout), ("highestLevel", 5)).Start("loader");
		play.Do("wait 0.5", "tap level05");
		Assert.Equal(0, levelData.tileData[0, 0, 0]);
		Assert.Equal(7, levelData.tileData[0, 1, 2]);
		// The layout fills x outermost, then y, then z, so cell [x, y, z] holds (x * 9 + y) * 5 +
		// z; [22, 8, 4] is the last of 23 * 9 * 5 = 1035 values, 1034.
		Assert.Equal((3 * 9 + 4) * 5 + 3, levelData.tileData[3, 4, 3]);
		Assert.Equal(1034, levelData.tileData[22, 8, 4]);
	}
}
