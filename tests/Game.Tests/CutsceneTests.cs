// The intro, the outro and the Escape key that leaves them.
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneTests
{
	[Fact]
	public void ContinueAdvancesTheThreePartsAndTheEndLoadsTheLevelSelect()
	{
		using var play = new Play().Start("intro");
		play.Do("wait 1.6", "tap continueButton", "wait 1.1", "tap continueButton");
		// Two continue taps take the intro from its first part to its third, so scene03 shows and
		// scene01 is hidden.
		Assert.True(Play.Find("scene03").activeInHierarchy);
		Assert.False(Play.Find("scene01").activeInHierarchy);
		play.Do("wait 2");
		// Two seconds into the third part, the player's world rotation is expected to be exactly
		// identity.
		Assert.Equal(Quaternion.identity, Play.Find("player").transform.rotation);
		play.Do("tap continueButton", "wait 1.1", "tap continueButton", "wait 4.6", "tap continueButton", "wait 1.1");
		// By this point four storyText lines are expected over the whole run, the closing line
		// among them as the fourth.
		string[] story = play.Lines.Where(l => l.StartsWith("[text] storyText: ")).ToArray();
		Assert.Equal(4, story.Length);
		Assert.EndsWith("STOP THE BOTS!!!", story[3]);
		play.Do("tap continueButton");
		Assert.Contains("[scene] loader", play.Lines);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void TheEndingPlaysItsStepsOnContinueKeepsOutroPlayedAndReturnsToTheLevelSelect()
	{
		using var play = new Play().Start("outro");
		play.Do("wait 2.8", "tap continueButton");
		Assert.True(Play.Find("menu2").activeInHierarchy);
		play.Do("wait 0.6", "tap continueButton", "wait 0.6", "tap continueButton", "wait 2.1");
		Assert.True(Play.Find("menu4").activeInHierarchy);
		play.Do("tap continueButton", "wait 8");
		// Eight seconds after the last continue the level select has not loaded yet, and two
		// seconds later it has.
		Assert.DoesNotContain("[scene] loader", play.Lines);
		play.Do("wait 2");
		Assert.Contains("[scene] loader", play.Lines);
		Assert.Equal(1, PlayerPrefs.GetInt("outroPlayed"));
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void EscapeLeavesEitherCutSceneAndTheOutroCountsAsSeen()
	{
		using var intro = new Play().Start("intro");
		intro.Do("wait 0.5", "key Escape");
		Assert.Contains("[scene] loader", intro.Lines);
		using var outro = new Play().Start("outro");
		outro.Do("wait 0.5", "key Escape");
		Assert.Contains("[scene] loader", outro.Lines);
		// Escaping the outro early still sets outroPlayed to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("outroPlayed"));
	}
}
