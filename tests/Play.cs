using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's scene builders and the engine stand-in's host calls.</summary>
static class Play
{
	public static void Start(string scene, int frames = 2)
	{
		EngineHost.Reset();
		PlayGamesPlatform.RefuseSignIn = false;
		Scenes.Register();
		EngineHost.Load(scene);
		Frames(frames);
	}

	// A race as the menus leave it: mode, track, car and control mode.
	public static player_controls Race(int mode = 1, int track = 1, int car = 1, int controls = 1, bool muted = false)
	{
		main_menu.game_mode = mode;
		main_menu_car.location_selected = track;
		car_selection.car_selected = car;
		InGameGUI.control_modes = controls;
		GameManager.isSoundMute = GameManager.isMusicMute = muted;
		Start("level2");
		return Get<player_controls>("player");
	}

	public static void NoTraffic()
	{
		Get<enemy_spawner_controller>("car_AI_controller").enabled = false;
		Get<enemy_spawner_reverse>("car_AI_controller").enabled = false;
	}

	// The start's own commands.
	public static void Frames(int n) { Program.Run(n); }
	public static void Hold(KeyCode key, int n) { Program.Hold(n, key); }
	public static void Click(string name) { Assert.True(Program.Click(name), "no button " + name); }
	public static void Touch(string name, int n) { Program.Touch(name, n); }

	public static bool Shows(string kind, string name) { return EngineHost.Drawn.Any(d => d.kind == kind && d.name == name); }
	public static int Logged(string line) { return EngineHost.Log.Count(l => l.Contains(line)); }
	public static GameObject Obj(string name) { return EngineHost.Find(name); }
	public static T Get<T>(string name) where T : Component { return EngineHost.Find(name).GetComponent<T>(); }

	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public static void SetStatic(System.Type t, string name, object value)
	{
		t.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	// Puts a parked AI car on the road, driving, at lane and distance dz from the player.
	public static car_AI Car(int index, int lane, float dz)
	{
		GameObject car = Obj("ai_car" + index);
		car.GetComponent<car_AI>().make_enable(lane);
		car.transform.position = new Vector3(24.5f + 3.75f * lane, 0.48f, Obj("player").transform.position.z + dz);
		return car.GetComponent<car_AI>();
	}
}
