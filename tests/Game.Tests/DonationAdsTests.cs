// Donations, ads and the rules they rest on: the donation count restore
// (uniBill.onTransactionsRestored) and the schedule parse (ads.cs UpdateAds and SortAds).
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class DonationAdsTests
{
	static string[] AdCalls(Play play) => play.Lines.Where(l => l.StartsWith("[ads]")).ToArray();

	[Theory]
	[InlineData("mainMenu")]
	[InlineData("loader")]
	public void TheStoreNeverPaysByItselfAndAPaidDonationThanksAndRemovesTheAd(string scene)
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		using var play = new Play().Start(scene);
		play.Do("wait 1", "tap donationButton");
		Assert.True(Shown("uniBill/donationPage"));
		play.Do("tap donate_01");
		Assert.True(Shown("uniBill/donationFailedMessage"));
		play.Do("tap donationFailedButton", "tap restoreDonation");
		Assert.False(Shown("uniBill/processingMessage"));
		Assert.False(Shown("uniBill/donationPage/thanks_01"));
		play.Do("tap cancelDonationPage");
		Assert.False(Shown("uniBill/donationPage"));

		play.Do("tap donationButton");
		Unibiller.CompletePurchase("donate_10");
		Assert.True(Shown("uniBill/donationPage/thanks_10"));
		Assert.False(Shown("uniBill/donationPage/donate_10"));
		Assert.True(Shown("uniBill/donation10Menu"));
		Assert.Equal("false", PlayerPrefs.GetString("showAds", "true"));
		Assert.Contains("[ads] AdMob.destroyBanner", play.Lines);
		Assert.True(Shown("thanksButton"));
		Assert.False(Shown("donationButton"));
		Assert.Empty(play.Faults);
	}

	[Fact]
	public void TheMenusRequestAdsByTheServedScheduleRemoveTheBannerOnLeavingAndNoneWhenOff()
	{
		using var served = new Served("2|inmobi|10|10|admob|0|0");
		using (var play = new Play(("introPlayed", 1)).Start("mainMenu"))
		{
			play.Do("wait 1", "tap playButton", "wait 1.5");
			Assert.Contains("[scene] loader", play.Lines);
			// A new user's first banner follows the saved schedule (AdMob); the interstitial waits for the served one,
			// is shown once its network has loaded it, and the banner stays on after it until the menu is left.
			Assert.Equal(new[]
			{
				"[ads] AdMob.init", "[ads] AdMob.createBanner", "[ads] InMobi.initialize", "[ads] InMobi.loadInterstitial",
				"[ads] InMobi.showInterstitial", "[ads] AdMob.destroyBanner", "[ads] InMobi.createBanner",
			}, AdCalls(play));
			// The interstitial slot used is kept, so the next session takes the next one.
			Assert.Equal(0, PlayerPrefs.GetInt("currentInterstitial", -1));
		}
		// With the server out of reach the saved schedule (AdMob) gives the interstitial.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		using (var offline = new Play(("introPlayed", 1)).Start("mainMenu"))
		{
			offline.Do("wait 1");
			Assert.Contains("[ads] AdMob.requestInterstital", AdCalls(offline));
		}
		Environment.SetEnvironmentVariable("GAME_SERVER", served.Server.Url);
		foreach (var (scene, leave) in new[] { ("mainMenu", "tap playButton"), ("loader", "tap mainMenuButton") })
		{
			using var off = new Play(("showAds", "false")).Start(scene);
			off.Do("wait 1", leave, "wait 1.5");
			Assert.Empty(AdCalls(off));
			Assert.Empty(off.Faults);
		}
	}

	[Fact]
	public void TheRestoreSetsEachTierFromTheStoreAndTurnsTheAdsOffForAPaidOne()
	{
		using var served = new Served(GameServer.DefaultAdsSchedule);
		// A donation saved here that the store does not know of is cleared by the start-up restore.
		using (new Play(("donation3", 1)).Start("mainMenu"))
		{
			Assert.Equal(new[] { 0, 0, 0, 0 }, uniBill.donationGiven);
			Assert.Equal(0, PlayerPrefs.GetInt("donation3"));
			Assert.Equal("true", PlayerPrefs.GetString("showAds", "true"));
		}
		// One the store knows of comes back to its tier once the saved flags are lost, as after a reinstall.
		using var play = new Play().Start("mainMenu");
		play.Do("wait 1", "tap donationButton");
		Unibiller.CompletePurchase("donate_20");
		PlayerPrefs.SetInt("donation20", 0);
		PlayerPrefs.SetString("showAds", "true");
		uniBill.donationGiven[3] = 0;
		play.Do("tap restoreDonation");
		Assert.Equal(new[] { 0, 0, 0, 1 }, uniBill.donationGiven);
		Assert.Equal(1, PlayerPrefs.GetInt("donation20"));
		Assert.Equal("false", PlayerPrefs.GetString("showAds", "true"));
		Assert.True(Shown("uniBill/donationPage/thanks_20"));
	}

	[Theory]
	[InlineData("2|admob|10|8|inmobi|5|4", "admob,inmobi,admob,inmobi,admob,inmobi,admob,inmobi,admob,inmobi",
		"inmobi,admob,admob,inmobi,admob,admob,inmobi,admob,admob,inmobi")]
	[InlineData("4|admob|10|2|inmobi|0|0|unityads|0|5|upsight|0|3", "admob,admob,admob,admob,admob,admob,admob,admob,admob,admob",
		"unityads,unityads,unityads,upsight,unityads,admob,upsight,unityads,admob,upsight")]
	// A second banner network of weight 3 takes two slots.
	[InlineData("2|admob|10|10|inmobi|3|0", "admob,admob,admob,admob,admob,admob,admob,inmobi,admob,inmobi",
		"admob,admob,admob,admob,admob,admob,admob,admob,admob,admob")]
	// A count beyond the entries sent is refused: the saved schedule (AdMob everywhere) stays.
	[InlineData("3|inmobi|10|10", "admob,admob,admob,admob,admob,admob,admob,admob,admob,admob",
		"admob,admob,admob,admob,admob,admob,admob,admob,admob,admob")]
	public void TheServedWeightsAreRankedIntoTenBannerAndTenInterstitialSlots(string schedule, string banners, string interstitials)
	{
		using var served = new Served(schedule);
		using var play = new Play().Start("mainMenu");
		play.Do("wait 0.5");
		string Slots(string list) => string.Join(",", Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetString(list + i, "admob")));
		Assert.Equal(banners, Slots("bannerList"));
		Assert.Equal(interstitials, Slots("interstitialList"));
	}
}
