/*
 * xUnit tests that start a race through the Play helper, clear traffic, then place the player or a
 * traffic car by hand and step frames. They check scoring, the combo, road blocks, bridge and
 * weather, the spacing of traffic waves, and the cash and achievements saved when the game ends.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void ComboCapsItsScoreAndEndsBelow35()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		car_AI car = Play.Car(0, 3, 0);
		// Puts the car level with the player at x 35.75 for one frame, then moves it off to x 60,
		// so each call counts as one close pass at the given player speed.
		void Pass(float speed)
		{
			p.player_speed = speed;
			car.transform.position = new Vector3(35.75f, 0.48f, p.transform.position.z);
			Play.Frames(1);
			car.transform.position = new Vector3(60, 0.48f, p.transform.position.z);
			Play.Frames(1);
		}
		for (int i = 0; i < 7; i++) Pass(50);
		// Each pass in a combo is worth 100 more than the last, up to 500, so seven passes make
		// 2500, while close_calls stops at 5.
		Assert.Equal(100 + 200 + 300 + 400 + 500 + 500 + 500, p.total_score);
		Assert.Equal(5, p.close_calls);
		// A pass at speed 20, below 35, ends the combo: the flag clears, the shown count resets to
		// 0 and the score stays at 2500.
		Pass(20);
		Assert.False(close_call_trigger.flag_combo);
		Assert.Equal(0, p.show_close_calls);
		Assert.Equal(2500, p.total_score);
		// The next fast pass starts the combo again at 100.
		Pass(50);
		Assert.Equal(2600, p.total_score);
		Assert.Equal(1, p.show_close_calls);
	}

	[Fact]
	public void RoadRingBridgeAndDayNightCounts()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		GameObject bridge = Play.Obj("bridge"), rain = Play.Obj("rain");
		day_night_controller cycle = Play.Get<day_night_controller>("Main Camera");
		int passed = 0;
		void Pass(int count)
		{
			for (int i = 0; i < count; i++)
			{
				// Each call moves the player 100 further along z, to 50, 150 and so on, and waits
				// two frames so that block's trigger is counted.
				p.transform.position = new Vector3(32, 0.5f, 100 * passed++ + 50);
				Play.Frames(2);
			}
		}
		Pass(8);
		Assert.False(bridge.activeSelf);
		Pass(1);
		Assert.True(bridge.activeSelf);
		// The same trigger again counts nothing.
		p.transform.position = new Vector3(32, 0.5f, 100 * passed - 60);
		Play.Frames(1);
		p.transform.position = new Vector3(32, 0.5f, 100 * passed - 50);
		Play.Frames(1);
		Assert.Equal(9, Play.Get<path_manager>("path_manager").block_used);
		Pass(1);
		// The tenth block turns night on and shows the rain, the eleventh shows the bridge and the
		// twelfth hides it again.
		Assert.False(Play.Field<bool>(cycle, "is_day"));
		Assert.True(rain.activeSelf);
		Pass(1);
		Assert.True(bridge.activeSelf);
		Pass(1);
		Assert.False(bridge.activeSelf);
		// Night lasts through block 20, and block 21 brings back day without rain.
		Pass(8);
		Assert.False(Play.Field<bool>(cycle, "is_day"));
		Pass(1);
		Assert.True(Play.Field<bool>(cycle, "is_day"));
		Assert.False(rain.activeSelf);
	}

	[Fact]
	public void TrafficWavesComeCloserAfterWaves20_30_40()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		for (int wave = 0; wave < 42; wave++)
		{
			// Gaps are 70 before wave 20, 60 before 30, 50 before 40 and 40 after that.
			float spacing = wave < 20 ? 70 : wave < 30 ? 60 : wave < 40 ? 50 : 40;
			// Stopping 1 short of the gap must not start a wave, and 2 further on must.
			p.transform.position = p.transform.position + new Vector3(0, 0, spacing - 1);
			Play.Frames(1);
			Assert.Equal(wave, Play.Field<int>(p, "generation_no"));
			p.transform.position = p.transform.position + new Vector3(0, 0, 2);
			Play.Frames(1);
			Assert.Equal(wave + 1, Play.Field<int>(p, "generation_no"));
		}
	}

	[Fact]
	public void ResultsCashAndAchievements()
	{
		player_controls p = Play.Race();
		Play.NoTraffic();
		PlayerPrefs.SetInt("user_cash", 100);
		PlayerPrefs.SetInt("ach_2", 1);
		p.total_score = 25000;
		Play.Frames(1);
		p.total_distance = 120;
		p.close_calls = 16;
		p.keep_above_hs = 10.6f;
		p.opposit_lane_dis = 7.9f;
		InGameGUI.car_destroyed = 5;
		Play.Get<InGameGUI>("game_gui").call_game_end();
		Play.Frames(1);
		// Cash starts at 100 and gains 60 + 80 + 10 + 7 = 157, for 257 in all, but the results
		// label shows only the 157 earned.
		Assert.Equal(100 + 60 + 80 + 10 + 7, PlayerPrefs.GetInt("user_cash"));
		Assert.True(Play.Shows("label", "157"));
		Assert.Equal(25000, PlayerPrefs.GetInt("highest_score"));
		foreach (int ach in new[] { 1, 4, 7, 10 }) Assert.Equal(2, PlayerPrefs.GetInt("ach_unlocked_" + ach));
		foreach (int ach in new[] { 2, 3, 5, 8, 11 }) Assert.Equal(0, PlayerPrefs.GetInt("ach_unlocked_" + ach));
		Assert.Equal(1, Play.Logged("score 25000 to LEADERBOARD_ID_PLACEHOLDER"));
	}
}
