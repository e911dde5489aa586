// The start, the main menu, analytics and the rules they rest on.
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void TheMenuOpensWithFadeSlideAndMusicAndKeepsOneBillingAndAdsObject()
	{
		using var play = new Play().Start("mainMenu");
		GameObject music = Play.Find("music");
		play.Do("wait 0.4");
		// At 0.4 s the music has not started and the camera is still at negative x.
		Assert.False(music.audio.isPlaying);
		Assert.True(Play.Find("Main Camera").transform.position.x < 0);
		play.Do("wait 1.5");
		Assert.True(music.audio.isPlaying);
		// By 1.9 s the music plays and the camera has settled at local x 0.29, checked to three
		// decimals.
		Assert.Equal(0.29f, Play.Find("Main Camera").transform.localPosition.x, 3);
		// Loading the main menu a second time must leave exactly one active uniBill and one active
		// ads object, not a second copy of either.
		Engine.LoadScene("mainMenu");
		play.Do("wait 0.1");
		Assert.Single(Engine.All, o => o.name == "uniBill" && o.activeInHierarchy);
		Assert.Single(Engine.All, o => o.name == "ads" && o.activeInHierarchy);
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void PlayClimbsTheLadderThenLoadsTheIntroOnceAndTheLevelSelectAfter()
	{
		using var play = new Play().Start("mainMenu");
		play.Do("wait 1", "tap playButton", "wait 0.6");
		Assert.True(Play.Find("player").animation.IsPlaying("climbing"));
		play.Do("wait 1");
		Assert.Contains("[scene] intro", play.Lines);
		Assert.Equal(1, PlayerPrefs.GetInt("introPlayed"));
		// introPlayed is now 1, so a second Play tap goes to the level select instead of the
		// intro.
		play.Start("mainMenu").Do("wait 1", "tap playButton", "wait 1.5");
		Assert.Contains("[scene] loader", play.Lines);
	}

	[Fact]
	public void OptionsToggleTheMusicAndKeepItAndCreditsComeAndGo()
	{
		using var play = new Play().Start("mainMenu");
		play.Do("wait 1", "tap mmOptionsButton", "tap musicText");
		Assert.Equal(0f, PlayerPrefs.GetFloat("musicVolume"));
		Assert.Equal(0f, Play.Find("music").audio.volume);
		Assert.Contains("[text] musicOnOffText: MUSIC OFF", play.Lines);
		play.Do("tap creditsText");
		Assert.True(Play.Find("creditsMenu").activeInHierarchy);
		Assert.False(Play.Find("optionsMenu").activeInHierarchy);
		play.Do("tap creditsDoneText", "tap doneText");
		Assert.False(Play.Find("optionsMenu").activeInHierarchy);
		Assert.True(Play.Script<mainMenu>("mainMenu").menuActive);
		// The restarted menu reads the volume 0 back from PlayerPrefs, and tapping musicText again
		// turns the music back on at 0.5.
		play.Start("mainMenu").Do("wait 0.1");
		Assert.Equal(0f, Play.Find("music").audio.volume);
		play.Do("tap mmOptionsButton", "tap musicText");
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
	}

	[Fact]
	public void MoreGamesOpensTheStoreAndQuitAndEscapeQuit()
	{
		using var play = new Play().Start("mainMenu");
		play.Do("wait 1", "tap moreGamesButton");
		Assert.Contains(play.Lines, l => l.StartsWith("[url] https://play.google.com/store/apps/developer"));
		play.Do("tap quitButton");
		// quitButton stops the host, while Escape on a fresh menu prints a quit line instead.
		Assert.True(play.Host.Stopped);
		using var again = new Play().Start("mainMenu");
		again.Do("key Escape");
		Assert.Contains("[quit]", again.Lines);
	}

	[Fact]
	public void SessionsAndEventsArePrinted()
	{
		using var play = new Play().Start("mainMenu");
		play.Do("wait 1", "tap moreGamesButton");
		Assert.Contains("[flurry] session", play.Lines);
		Assert.Contains("[flurry] event moreGames", play.Lines);
	}

	[Fact]
	public void TheConfirmButtonWaitsForTheFadeAndLatchesWhileHeld()
	{
		using var play = new Play().Start("mainMenu");
		// Pressed before the one-second fade ends, the confirm button does nothing and playButton
		// stays shown.
		play.Do("key JoystickButton14");
		Assert.True(Play.Find("playButton").activeInHierarchy);
		play.Do("wait 1", "hold JoystickButton14", "wait 0.1");
		Assert.False(Play.Find("playButton").activeInHierarchy);
		// Held after the fade, it hides playButton and button1Down stays true while the button is
		// held.
		Assert.True(Play.Script<mainMenu>("mainMenu").button1Down);
	}
}
