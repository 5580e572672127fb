/*
 * Drives the menu scenes the way a player would. Each test loads a scene with Play.Start, clicks
 * GUI buttons by name, and then checks saved PlayerPrefs, static fields on the game classes, what
 * the GUI drew and what the host logged. Choices such as main_menu_car.location_selected are set
 * before a scene is started, so that the scene reads them when it loads.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The main_menu_car component sits on the object named Main Camera, and its button styles are
	/// read through it.
	/// </summary>
	main_menu_car Menu() { return Play.Get<main_menu_car>("Main Camera"); }

	[Fact]
	public void StartShowsAdsAndSavesControlMode()
	{
		Play.Start("main_menu2");
		Assert.Equal(1, Play.Logged("banner shown"));
		Assert.Equal(1, Play.Logged("interstitial shown"));
		Assert.Equal(1, PlayerPrefs.GetInt("control_modes"));
		Assert.Equal(1, InGameGUI.control_modes);
		// Saving 2 and reloading the menu without a reset shows that the menu reads the saved
		// control mode back into InGameGUI.control_modes when it loads.
		PlayerPrefs.SetInt("control_modes", 2);
		EngineHost.Load("main_menu2");
		Assert.Equal(2, InGameGUI.control_modes);
	}

	[Fact]
	public void PlayOpensTracksWithInterstitial()
	{
		Play.Start("main_menu2");
		Play.Click("play_btn");
		Assert.True(Play.Shows("button", "desert"));
		Assert.False(Play.Shows("button", "play_btn"));
		// One interstitial comes with the menu's start and a second one with opening the track
		// list.
		Assert.Equal(2, Play.Logged("interstitial shown"));
	}

	[Fact]
	public void NightTrackIsBoughtThenOpensModes()
	{
		Play.Start("main_menu2");
		PlayerPrefs.SetInt("user_cash", 2000);
		Play.Click("play_btn");
		// The locked night track shows a lock and a 2000 label. With exactly 2000 in cash the
		// click buys nothing, while a cash of 2500 drops to 500, so 2000 is charged.
		Assert.True(Play.Shows("texture", "lock_tex") && Play.Shows("label", "2000"));
		Play.Click("desert_night");
		Assert.Equal(0, PlayerPrefs.GetInt("track_locked1"));
		PlayerPrefs.SetInt("user_cash", 2500);
		Play.Frames(1);
		Play.Click("desert_night");
		Assert.Equal(500, PlayerPrefs.GetInt("user_cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("track_locked1"));
		// Clicking the bought track again selects it as location 3, and a frame later the mode
		// buttons are shown.
		Play.Click("desert_night");
		Assert.Equal(3, main_menu_car.location_selected);
		Play.Frames(1);
		Assert.True(Play.Shows("button", "one_way"));
		Play.Click("back");
		Assert.True(Play.Shows("button", "beach"));
		Play.Click("beach");
		Assert.Equal(2, main_menu_car.location_selected);
	}

	[Fact]
	public void ModeSetsGameModeAndLoadsCarSelection()
	{
		foreach (int mode in new[] { 1, 2 })
		{
			Play.Start("main_menu2");
			Play.Click("play_btn");
			Play.Click("desert");
			Play.Click(mode == 1 ? "one_way" : "two_way");
			Assert.Equal(mode, main_menu.game_mode);
			Assert.Equal("car_selection", EngineHost.Scene);
		}
	}

	[Fact]
	public void MuteButtonsSaveAndSilenceTheRace()
	{
		Play.Start("main_menu2");
		main_menu_car menu = Menu();
		Play.Click("sound_btn");
		Play.Click("music_btn");
		Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
		Assert.True(GameManager.isSoundMute && GameManager.isMusicMute);
		// While muted, the button's normal look is its active state. Once unmuted, the normal look
		// is its focused state.
		Assert.Same(menu.sound_btn.active, menu.sound_btn.normal);
		Play.Click("sound_btn");
		Assert.Equal("no", PlayerPrefs.GetString("Sound"));
		Assert.False(GameManager.isSoundMute);
		Assert.Same(menu.sound_btn.focused, menu.sound_btn.normal);

		// A fresh launch with both saved as muted: the race makes no sound at all.
		GameManager.isSoundMute = GameManager.isMusicMute = false;
		EngineHost.Reset();
		PlayerPrefs.SetString("Sound", "yes");
		PlayerPrefs.SetString("Music", "yes");
		EngineHost.Load("main_menu2");
		EngineHost.Load("level2");
		// Throttle for 300 frames and a pressed fire key give the race chances to play sounds, yet
		// no sound line is logged.
		Play.Hold(KeyCode.UpArrow, 300);
		EngineHost.Keys.Add(KeyCode.Space);
		Play.Frames(2);
		Assert.Equal(0, Play.Logged("sound:"));
	}

	[Fact]
	public void SettingsCycleControlMode()
	{
		Play.Start("main_menu2");
		Play.Click("settings");
		// The cycle has two modes: next takes 1 to 2, next again wraps 2 back to 1, and previous
		// from 1 wraps to 2.
		Play.Click("set_next");
		Assert.Equal(2, InGameGUI.control_modes);
		Play.Click("set_next");
		Assert.Equal(1, PlayerPrefs.GetInt("control_modes"));
		Play.Click("set_prev");
		Assert.Equal(2, PlayerPrefs.GetInt("control_modes"));
		Assert.True(Play.Shows("texture", "control_mode2"));
		Play.Click("set_back");
		Assert.True(Play.Shows("button", "play_btn"));
	}

	[Fact]
	public void QuitDialog()
	{
		Play.Start("main_menu2");
		Play.Click("quit_btn");
		Play.Click("no");
		Assert.False(Play.Shows("button", "yes"));
		Play.Click("quit_btn");
		Play.Click("yes");
		Assert.True(EngineHost.Quit);
	}

	[Fact]
	public void InfoClosesOnBackOrEscape()
	{
		Play.Start("main_menu2");
		Play.Click("info_btn");
		Assert.True(Play.Shows("texture", "info"));
		// Holding Escape for two frames closes the info screen, just as the back button does.
		Play.Hold(KeyCode.Escape, 2);
		Assert.True(Play.Shows("button", "play_btn"));
		Play.Click("info_btn");
		Play.Click("back");
		Assert.False(Play.Shows("texture", "info"));
	}

	[Fact]
	public void LeaderboardWhenSignedInElseSignIn()
	{
		Play.Start("main_menu2");
		Play.Click("leaderboard");
		Assert.Equal(1, Play.Logged("leaderboard LEADERBOARD_ID_PLACEHOLDER"));
		// With the login flag forced off and sign-in refused, the click tries to sign in and
		// fails, so the leaderboard count stays at one.
		Play.SetStatic(typeof(leaderboard_implementation), "is_login", false);
		PlayGamesPlatform.RefuseSignIn = true;
		Play.Click("leaderboard");
		Assert.Equal(1, Play.Logged("leaderboard LEADERBOARD_ID_PLACEHOLDER"));
		Assert.Equal(1, Play.Logged("sign-in refused"));
	}

	[Fact]
	public void AchievementsReportedAgainThenShown()
	{
		Play.Start("main_menu2");
		// A stored 1 marks an achievement to report again. Number 4 is reported and becomes 2,
		// while number 5, already at 2, is not reported.
		PlayerPrefs.SetInt("ach_unlocked_4", 1);
		PlayerPrefs.SetInt("ach_unlocked_5", 2);
		Play.Click("ach");
		Assert.Equal(2, PlayerPrefs.GetInt("ach_unlocked_4"));
		Assert.Equal(0, Play.Logged("ACHIEVEMENT_5_PLACEHOLDER unlocked"));
		Assert.Contains("ACHIEVEMENT_4_PLACEHOLDER", PlayGamesPlatform.Instance.unlocked);
		Assert.Equal(2, Play.Logged("achievements unlocked:"));
	}

	[Fact]
	public void MoreGamesAndRateOpenAddresses()
	{
		Play.Start("main_menu2");
		Play.Click("game_btn");
		Play.Click("rate_btn");
		Assert.Equal(2, Play.Logged("open URL: https://"));
	}

	[Fact]
	public void OldMenuSetsModeAndLoadsLevel()
	{
		Play.Start("main_menu");
		Play.Click("2 Way");
		Assert.Equal(2, main_menu.game_mode);
		Assert.Equal("level", EngineHost.Scene);
	}

	[Fact]
	public void OldDesertChoiceReachesTheRace()
	{
		Play.Start("location_selection");
		Play.Click("Play");
		Assert.Equal("car_selection", EngineHost.Scene);
		// With location 4 chosen beforehand, Desert loads the level with location1 on, location10
		// off and road0 using the road1 texture.
		main_menu_car.location_selected = 4;
		Play.Start("location_selection");
		Play.Click("Desert");
		Assert.Equal("level", EngineHost.Scene);
		Assert.True(Play.Obj("location1").activeSelf && !Play.Obj("location10").activeSelf);
		Assert.Equal("road1", Play.Get<MeshRenderer>("road0").material.mainTexture.name);
	}
}
