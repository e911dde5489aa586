// The HUD and scenery in the scenes that hold them.
using System.Linq;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void ALevelsFpsCountersShowARateAndTheIntrosEarthSpins()
	{
		using var play = new Play().Start("loader").Do("wait 0.2", "tap level01", "wait 1.5");
		// A level's fps counter is expected to read 50.00, both on its GUI text and in the logged
		// text line.
		Assert.Equal("50.00", Play.Find("fps").guiText.text);
		Assert.Contains("[text] fpsText: 50.00", play.Lines);
		using var intro = new Play().Start("intro");
		// The earth's y rotation is sampled and then checked again after a second, expecting it to
		// have turned.
		float turned = Play.Find("earth").transform.eulerAngles.y;
		intro.Do("wait 1");
		Assert.NotEqual(turned, Play.Find("earth").transform.eulerAngles.y);
		Assert.Empty(play.Faults.Concat(intro.Faults));
	}
}
