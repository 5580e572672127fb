/*
 * Races through level2. Play.Race sets the menu statics and starts the scene, NoTraffic turns off
 * both spawners, and Play.Car places AI cars at a chosen lane and distance from the player.
 * Frames, Hold and Touch then advance the game, and the tests check player fields, positions,
 * timeScale, PlayerPrefs, GUI output and logged sounds. Each frame lasts timeScale/60 seconds, so
 * at normal speed 600 frames are ten seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void TrackCarAndControlsSetUp()
	{
		// Track 3 turns on locations 7 and 9 and the night lights, and sets the main light to
		// zero. Control mode 2 shows the left touch button and puts the brake button at x 0.7.
		Play.Race(track: 3, car: 4, controls: 2);
		Assert.True(Play.Obj("location7").activeSelf && Play.Obj("location9").activeSelf && !Play.Obj("location1").activeSelf);
		Assert.True(Play.Obj("night_lights").activeSelf);
		Assert.Equal(0, Play.Get<Light>("light").intensity);
		Assert.Equal("rider4", Play.Get<MeshRenderer>("rider").material.mainTexture.name);
		Assert.True(Play.Obj("left_btn").activeSelf);
		Assert.Equal(0.7f, Play.Obj("brake_btn").transform.position.x, 3);
		Play.Race(track: 2, controls: 1);
		Assert.True(Play.Obj("location4").activeSelf && !Play.Obj("night_lights").activeSelf);
		Assert.Equal("road2", Play.Get<MeshRenderer>("road1").material.mainTexture.name);
		Assert.True(Play.Get<Light>("light").intensity > 0);
		Assert.False(Play.Obj("left_btn").activeSelf);
	}

	[Fact]
	public void KeysDriveSteerAndScrapeTheEdge()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		Play.Hold(KeyCode.UpArrow, 120);
		float fast = p.player_speed;
		Assert.True(fast > 20);
		Play.Hold(KeyCode.DownArrow, 30);
		Assert.True(p.player_speed < fast);
		float x = p.transform.position.x;
		Play.Hold(KeyCode.LeftArrow, 20);
		Assert.True(p.transform.position.x < x);
		// Tilting fully to the right for 120 frames pins the car at the road edge x 36.9, with one
		// scrape sound and a side marker.
		EngineHost.Tilt = 1;
		Play.Frames(120);
		Assert.Equal(36.9f, p.transform.position.x);
		Assert.Equal(1, Play.Logged("sound: accident_sound"));
		Assert.NotNull(Play.Obj("side_marker"));
		Assert.True(p.total_distance > 0);
		// The cap comes with the car: 75 is over car 1's and under car 6's.
		p.player_speed = 75;
		Play.Frames(1);
		Assert.True(p.player_speed < 75);
		p = Play.Race(car: 6);
		p.player_speed = 75;
		Play.Hold(KeyCode.UpArrow, 1);
		Assert.True(p.player_speed > 75);
	}

	[Fact]
	public void TouchButtonsScoreSteerAndCount()
	{
		player_controls p = Play.Race(mode: 2, controls: 2);
		Play.NoTraffic();
		// Holding the touch accelerator for 560 frames, about 9.3 seconds, in two-way mode raises
		// total_score and keep_above_hs.
		Play.Touch("acc_btn", 560);
		Assert.True(p.total_score > 0);
		Assert.True(p.keep_above_hs > 0);
		Play.Touch("left_btn", 150);
		// Lanes sit at x = 24.5 + 3.75 × lane, that is 24.5, 28.25, 32 and 35.75, so x below 29
		// means lane 0 or 1.
		Assert.True(p.transform.position.x < 29);
		Play.Frames(10);
		Assert.True(p.opposit_lane_dis > 0);
	}

	[Fact]
	public void TrafficWavesDriveAndLeave()
	{
		player_controls p = Play.Race(mode: 2);
		Assert.True(Play.Get<enemy_spawner_reverse>("car_AI_controller").enabled);
		p.transform.position = new Vector3(32, 0.5f, 80);
		Play.Frames(70);
		car_AI[] active = Enumerable.Range(0, 8).Select(i => Play.Get<car_AI>("ai_car" + i)).Where(c => c.is_active).ToArray();
		Assert.True(active.Length >= 2);
		Assert.All(active, c => Assert.Contains((c.transform.position.x - 24.5f) / 3.75f, new[] { 0f, 1f, 2f, 3f }));
		// Cars turned 180 degrees appear only in lanes 0 and 1.
		Assert.All(active.Where(c => c.y_angle == 180), c => Assert.True(c.transform.position.x < 29));
		float z = active[0].transform.position.z;
		Play.Frames(10);
		Assert.NotEqual(z, active[0].transform.position.z);
		// Far behind the player, a car leaves the road.
		p.transform.position = new Vector3(32, 0.5f, 600);
		Play.Frames(2);
		Assert.All(active, c => Assert.False(c.is_active));
	}

	[Fact]
	public void CarsSlowChangeLaneAndMeet()
	{
		Play.Race();
		Play.NoTraffic();
		// The back car is 10 units behind the other one in lane 1 and slows below 5. After its
		// lane change it ends up past lane 1's x of 28.25.
		car_AI ahead = Play.Car(0, 1, 60), behind = Play.Car(1, 1, 50);
		Play.Frames(30);
		Assert.True(Play.Field<float>(behind, "speed") < 5);
		behind.check_lane_change();
		Play.Frames(60);
		Assert.True(behind.transform.position.x > 28.25f);
		// Two cars only one unit apart in lane 3 are both taken off the road within a frame.
		car_AI a = Play.Car(2, 3, 100), b = Play.Car(3, 3, 101);
		Play.Frames(1);
		Assert.False(a.is_active || b.is_active);
	}

	[Fact]
	public void RoadTriggerMovesTheNextPieceAhead()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		// After the player is placed at z 50, 150 and then 250, road0 sits at z 300 and its
		// trigger at z 350.
		foreach (float z in new[] { 50f, 150, 250 })
		{
			p.transform.position = new Vector3(32, 0.5f, z);
			Play.Frames(2);
		}
		Assert.Equal(300, Play.Obj("road0").transform.position.z, 2);
		Assert.Equal(350, Play.Obj("road_trigger0").transform.position.z, 2);
	}

	[Fact]
	public void CloseCallsComboAndSkids()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		p.player_speed = 50;
		// At speed 50, a car in lane 3 level with the player scores 100, shown as floating +100
		// text.
		Play.Car(0, 3, 0);
		Play.Frames(1);
		Assert.Equal(100, p.total_score);
		Assert.Equal("+100", Play.Get<TextMesh>("floating_text").text);
		Assert.Equal(1, Play.Logged("close_call_sound"));
		Play.Hold(KeyCode.DownArrow, 2);
		Assert.True(p.brake_skidmarks && Play.Obj("left_skidmark").activeSelf);
		Assert.Equal(1, Play.Logged("brake_sound"));
	}

	[Fact]
	public void MissileDestroysACarThenCoolsDown()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		car_AI car = Play.Car(0, 2, 60);
		// Firing leaves 499 of 500 missiles. Within 40 frames the rocket destroys the car, the
		// kill is counted and time slows.
		Play.Hold(KeyCode.Space, 1);
		Play.Frames(2);
		Assert.True(rocket.rocket_exist);
		Assert.Equal(499, p.missiles_avail);
		Play.Frames(40);
		Assert.Equal(1, InGameGUI.car_destroyed);
		Assert.False(car.is_active);
		Assert.True(Time.timeScale < 1);
		Assert.Equal(1, Play.Logged("sound: car_explosion"));
		Assert.NotNull(Play.Obj("destroy_explosion"));
		// Firing during the cooldown only logs that no missile is available. 120 frames later,
		// time is back at full speed.
		Play.Hold(KeyCode.Space, 1);
		Play.Frames(1);
		Assert.Equal(1, Play.Logged("missile_no_avail"));
		Play.Frames(120);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CooldownTakesTenSecondsOfGameTime()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		Play.Hold(KeyCode.Space, 1);
		Play.Frames(2);
		while (rocket.rocket_exist) Play.Frames(1);
		// The checks fall on both sides of 600 frames after the rocket is gone: the flag is still
		// set at 590 and cleared by 602.
		Play.Frames(590);
		Assert.True(p.flag_missile_fired);
		Play.Frames(12);
		Assert.False(p.flag_missile_fired);
	}

	[Fact]
	public void SlowHitPushesAsideFastHitEndsTheGame()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		// At speed 20, a car 2.5 ahead in the same lane gives a horn, its collider switched off,
		// and body1 hidden until 60 frames later.
		p.player_speed = 20;
		car_AI car = Play.Car(0, 2, 2.5f);
		Play.Frames(2);
		Assert.Equal(1, Play.Logged("horn_sound"));
		Assert.False(car.GetComponent<BoxCollider>().enabled);
		Assert.False(Play.Obj("body1").activeSelf);
		Play.Frames(60);
		Assert.True(Play.Obj("body1").activeSelf);

		p = Play.Race();
		Play.NoTraffic();
		// At speed 50 the same hit crashes: a crash sound, an explosion, the rider's die animation
		// and, 90 frames on, the end screen.
		p.player_speed = 50;
		Play.Car(0, 2, 2.5f);
		Play.Frames(2);
		Assert.Equal(1, Play.Logged("crash_sound"));
		Assert.NotNull(Play.Obj("explosion"));
		Assert.True(Play.Get<Animation>("rider").IsPlaying("die"));
		Play.Frames(90);
		Assert.True(Play.Shows("button", "Menu") && Play.Shows("texture", "final_bg"));
	}

	[Fact]
	public void HudShowsSpeedDistanceScoreAndMissiles()
	{
		Play.Race();
		// The saved high score is read on load, so the scene is loaded again after setting it.
		PlayerPrefs.SetInt("highest_score", 1234);
		EngineHost.Load("level2");
		Play.Frames(2);
		GUITexture fire = Play.Get<GUITexture>("fire_btn");
		Assert.True(Play.Shows("label", "1234") && Play.Shows("label", "x500") && Play.Shows("label", "0.00 km"));
		Assert.Equal("fire_btn_red", fire.texture.name);
		player_controls p = Play.Race();
		p.player_speed = 50;
		Play.NoTraffic();
		Play.Hold(KeyCode.Space, 1);
		Play.Frames(120);
		// The shown speed is player_speed doubled, so 50 reads as 100 KmH.
		Assert.True(Play.Shows("label", (p.player_speed * 2).ToString("0") + " KmH") && p.player_speed > 45);
		Assert.True(Play.Shows("label", "x499") && Play.Shows("label", "10s") && Play.Shows("texture", "hs_tray"));
		Assert.Equal("fire_btn_green", Play.Get<GUITexture>("fire_btn").texture.name);
	}

	[Fact]
	public void PauseResumeRestartMenu()
	{
		Play.Race();
		Play.Click("pauseBtn");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause && InGameGUI.is_paused);
		Assert.Equal(1, Play.Logged("interstitial shown"));
		Play.Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Play.Frames(1);
		Play.Click("pauseBtn");
		// Restart loads level2 a second time, and Menu returns to main_menu2.
		Play.Click("Restart");
		Assert.Equal(2, Play.Logged("load scene: level2"));
		Play.Frames(1);
		Play.Click("pauseBtn");
		Play.Click("Menu");
		Assert.Equal("main_menu2", EngineHost.Scene);
	}

	[Fact]
	public void GameEndPaysSavesAndReports()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		PlayerPrefs.SetInt("user_cash", 100);
		Play.Touch("acc_btn", 700);
		int score = p.total_score;
		p.player_speed = 50;
		Play.Car(0, 2, 2.5f);
		Play.Frames(100);
		// The end of the game saves the score as the high score, adds to the cash, reports the
		// score once and shows one interstitial.
		Assert.True(score > 0 && PlayerPrefs.GetInt("highest_score") == p.total_score);
		Assert.True(PlayerPrefs.GetInt("user_cash") > 100);
		Assert.Equal(1, Play.Logged("score " + p.total_score + " to LEADERBOARD_ID_PLACEHOLDER"));
		Assert.Equal(1, Play.Logged("interstitial shown"));
		Play.Click("Restart");
		Assert.Equal(2, Play.Logged("load scene: level2"));
	}

	[Fact]
	public void EnginePitchGearSoundsAndMusic()
	{
		Play.Race();
		Play.NoTraffic();
		// 300 frames of throttle shift up twice, and 200 frames of braking shift down twice with
		// no further upshift.
		Assert.Equal(1, Play.Logged("sound: clip1"));
		Play.Hold(KeyCode.UpArrow, 300);
		Assert.Equal(2, Play.Logged("sound: gear_up"));
		Assert.NotEqual(1, Play.Get<AudioSource>("player").pitch);
		Play.Hold(KeyCode.DownArrow, 200);
		Assert.Equal(2, Play.Logged("sound: gear_down"));
		Assert.Equal(2, Play.Logged("sound: gear_up"));
	}

	[Fact]
	public void Effects()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		float x = Play.Obj("wheel").transform.eulerAngles.x;
		Play.Frames(1);
		// The wheel turns 6 degrees in one frame.
		Assert.Equal(x + 6, Play.Obj("wheel").transform.eulerAngles.x, 2);
		p.player_speed = 50;
		Play.Car(0, 3, 0);
		Play.Frames(1);
		TextMesh text = Play.Get<TextMesh>("floating_text");
		Play.Frames(20);
		// The floating text fades below 0.7 alpha within 20 frames and is gone 120 frames later.
		Assert.True(text.color.a < 0.7f);
		Play.Frames(120);
		Assert.Null(Play.Obj("floating_text"));
		Play.Car(1, 2, 2.5f);
		Play.Frames(2);
		Assert.NotNull(Play.Obj("explosion"));
		Play.Frames(92);
		Assert.Null(Play.Obj("explosion"));
		Play.Start("car_selection");
		float y = Play.Obj("turntable").transform.eulerAngles.y;
		Play.Frames(60);
		// The car-selection turntable turns 30 degrees in 60 frames, which is half a degree per
		// frame.
		Assert.Equal(y + 30, Play.Obj("turntable").transform.eulerAngles.y, 1);
	}
}
