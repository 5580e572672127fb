/*
 * Tests for the car selection screen, the ad manager and Play Games reporting. They work by
 * clicking buttons, sending messages and stepping frames, then check the static car_selected
 * index, PlayerPrefs, the loaded scene and the log lines EngineHost records.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ShopTests
{
	[Fact]
	public void BrowseCarsWrapsAndRiderFollows()
	{
		Play.Start("car_selection");
		// Prev from car 1 wraps to 6, and next from 6 wraps back to 1.
		Play.Click("prev_btn");
		Assert.Equal(6, car_selection.car_selected);
		Play.Click("next_btn");
		Assert.Equal(1, car_selection.car_selected);
		Play.Click("next_btn");
		Assert.Equal(2, car_selection.car_selected);
		// The rider texture changes only after a frame has run.
		Play.Frames(1);
		Assert.Equal("rider2", Play.Get<MeshRenderer>("rider").material.mainTexture.name);
		Assert.True(Play.Shows("texture", "car_settings2"));
	}

	[Fact]
	public void LockedCarIsBoughtThenRaced()
	{
		Play.Start("car_selection");
		PlayerPrefs.SetInt("user_cash", 1000);
		Play.Click("next_btn");
		Play.Click("next_btn");
		Assert.True(Play.Shows("label", "1000") && Play.Shows("texture", "lock_tex"));
		// With exactly 1000 cash the buy fails, and it succeeds at 1001, leaving 1.
		Play.Click("buy_btn");
		Assert.Equal(0, PlayerPrefs.GetInt("car_locked3"));
		PlayerPrefs.SetInt("user_cash", 1001);
		Play.Frames(1);
		Play.Click("buy_btn");
		Assert.Equal(1, PlayerPrefs.GetInt("user_cash"));
		Play.Frames(1);
		Play.Click("play_btn");
		Assert.Equal("level2", EngineHost.Scene);
		Assert.Equal(3, car_selection.car_selected);
	}

	[Fact]
	public void BackToMenuAndInterstitialAtStart()
	{
		Play.Start("car_selection");
		Assert.Equal(1, Play.Logged("interstitial shown"));
		Assert.Equal(1, PlayerPrefs.GetInt("car_locked2"));
		Play.Click("back");
		Assert.Equal("main_menu2", EngineHost.Scene);
	}
}

public class AdTests
{
	[Fact]
	public void BannerShownAndHiddenInterstitialReloaded()
	{
		Play.Start("main_menu2");
		Play.Click("play_btn");
		EngineHost.Load("level2");
		Play.Frames(2);
		Assert.Equal(1, Play.Logged("banner shown"));
		Assert.Equal(1, Play.Logged("banner hidden"));
		// An interstitial is shown twice, once on the menu and once at level start, and the next
		// log line after the last one reloads it.
		Assert.Equal(2, Play.Logged("interstitial shown"));
		int shown = EngineHost.Log.FindLastIndex(l => l.Contains("interstitial shown"));
		Assert.Contains("ads: loaded INTERSTITIAL", EngineHost.Log[shown + 1]);
	}

	[Fact]
	public void PlayGamesReportsScoresAndAchievements()
	{
		Play.Start("main_menu2");
		Assert.Same(PlayGamesPlatform.Instance, Social.Active);
		GameObject ads = GameObject.FindGameObjectWithTag("ad_manager");
		ads.SendMessage("submit_scores", 900000);
		// The lower score does not replace the best of 900000.
		ads.SendMessage("submit_scores", 5);
		ads.SendMessage("show_leads");
		Assert.Equal(1, Play.Logged("leaderboard LEADERBOARD_ID_PLACEHOLDER best 900000"));
		PlayerPrefs.SetInt("ach_unlocked_7", 1);
		// An achievement marked 1 is reported and then saved as 2.
		ads.SendMessage("unlock_ach", 7);
		Assert.Equal(2, PlayerPrefs.GetInt("ach_unlocked_7"));
		Assert.Equal(1, Play.Logged("achievements unlocked:"));

		// Nobody signed in: the unlock fails and stays to be reported again.
		PlayGamesPlatform.RefuseSignIn = true;
		Social.localUser.Authenticate(ok => { });
		PlayerPrefs.SetInt("ach_unlocked_8", 1);
		ads.SendMessage("unlock_ach", 8);
		Assert.Equal(1, PlayerPrefs.GetInt("ach_unlocked_8"));
		// Sign-in is allowed again so later reports can succeed.
		PlayGamesPlatform.RefuseSignIn = false;
		Social.localUser.Authenticate(ok => { });
	}
}
