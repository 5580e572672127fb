/*
 * Builds the object graph for each scene. Register maps scene names to builder methods, which
 * EngineHost.Load runs later. Every builder first calls AdManager, which resets the shared cell
 * counter, so the Rects handed out by Add and Rects start again from the top-left cell on each
 * load. Add fills a script's public inspector fields by reflection. The builders then overwrite or
 * add the fields that need real objects, arrays or numbers. Prefabs are built as ordinary objects,
 * then taken out of the scene's object list by EngineHost.Prefab.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene builders: each makes the objects, tags and inspector values that its scripts look up, and
/// the prefabs that they instantiate. Art is blank, named after its field.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index of the next free cell in an eight-column grid of button rects. Every Rects call
	/// advances it, and AdManager sets it back to 0 at the start of each scene.
	/// </summary>
	static int cell;

	public static void Register()
	{
		EngineHost.Register("main_menu2", MainMenu);
		EngineHost.Register("car_selection", CarSelection);
		// Both "level2" and "level" build the same race, so either name can be loaded.
		EngineHost.Register("level2", Race);
		EngineHost.Register("level", Race);
		EngineHost.Register("main_menu", () => { AdManager(); Add<main_menu>(Obj("main_menu")); });
		EngineHost.Register("location_selection", () => { AdManager(); Add<location_selection>(Obj("location_selection")); });
	}

	/// <summary>
	/// The offset is added to the parent's current position, so a child lands relative to its
	/// parent; without a parent the offset is the world position. The tag is set only when one is
	/// given.
	/// </summary>
	static GameObject Obj(string name, string tag = null, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
		return g;
	}

	// Adds a script and sets what an inspector would: styles, textures and clips named after their
	// field, a skin, and Rects each in a cell of its own, so that no two buttons overlap.
	static T Add<T>(GameObject g) where T : Component, new()
	{
		T c = g.AddComponent<T>();
		// Only public instance fields are filled, and each takes the first branch that matches its
		// type. A Rect[] is replaced only when the script already created one, and the new array
		// keeps its length; a null Rect[] stays null. A skin gets seven custom styles, custom0 to
		// custom6.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle { name = f.Name });
			else if (f.FieldType == typeof(Texture2D) || f.FieldType == typeof(Texture)) f.SetValue(c, new Texture2D { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
			else if (f.FieldType == typeof(Rect)) f.SetValue(c, Rects(1)[0]);
			else if (f.FieldType == typeof(Rect[]) && f.GetValue(c) != null) f.SetValue(c, Rects(((Rect[])f.GetValue(c)).Length));
			else if (f.FieldType == typeof(GUISkin))
				f.SetValue(c, new GUISkin { customStyles = Enumerable.Range(0, 7).Select(i => new GUIStyle { name = "custom" + i }).ToArray() });
		}
		return c;
	}

	/// <summary>
	/// Cell i goes to column i % 8 and row i / 8, with cells 160 by 80 apart and 5 pixels of
	/// margin. For example, cell 9 gives Rect(165, 85, 150, 70). The counter moves on by n, so no
	/// cell is handed out twice in one scene.
	/// </summary>
	static Rect[] Rects(int n)
	{
		Rect[] cells = Enumerable.Range(cell, n).Select(i => new Rect(i % 8 * 160 + 5, i / 8 * 80 + 5, 150, 70)).ToArray();
		cell += n;
		return cells;
	}

	/// <summary>
	/// Names run from name0 to name(n-1); Textures("rider", 7) gives rider0 to rider6.
	/// </summary>
	static Texture2D[] Textures(string name, int n)
	{
		return Enumerable.Range(0, n).Select(i => new Texture2D { name = name + i }).ToArray();
	}

	static void AdManager()
	{
		// Resetting here makes each scene's layout start at cell 0, because every builder calls
		// this first.
		cell = 0;
		GameObject ads = Obj("ad_manager", "ad_manager");
		Add<ad_manager>(ads);
		// Achievements 1 to 12; element 0 is not used.
		Add<leaderboard_implementation>(ads).achievments = Enumerable.Range(0, 13).Select(i => "ACHIEVEMENT_" + i + "_PLACEHOLDER").ToArray();
	}

	static void MainMenu()
	{
		AdManager();
		// The MainCamera tag is what Camera.main looks for, so scripts can find this camera.
		GameObject cam = Obj("Main Camera", "MainCamera");
		cam.AddComponent<Camera>();
		main_menu_car menu = Add<main_menu_car>(cam);
		menu.track_prices = new[] { 0, 2000, 3000 };
		// These take the next three cells each, after any cells that Add handed to the script's
		// own Rect fields.
		menu.track_pricesR = Rects(3);
		menu.lock_texR = Rects(3);
		menu.control_modes = Textures("control_mode", 3);
		menu.locations = new GameObject[0];
	}

	static void CarSelection()
	{
		AdManager();
		car_selection shop = Add<car_selection>(Obj("car_selection"));
		shop.car_settings = Textures("car_settings", 7);
		// Seven prices, one for each of the seven car_settings textures; the first three are free.
		shop.car_prices = new[] { 0, 0, 0, 1000, 2000, 3000, 4000 };
		shop.cars = new GameObject[0];
		GameObject stand = Obj("turntable");
		Add<rotate_mainMenu>(stand);
		// The menu rider stands on the turntable, with is_main_menu set to true.
		Rider(Obj("rider", parent: stand), true);
	}

	static GameObject Rider(GameObject rider, bool menu)
	{
		// The rider's animator field points at the rider object itself. Its Animation gets two
		// clips, drive_loop lasting 1 second and die lasting 1.5 seconds.
		rider.AddComponent<MeshRenderer>();
		biker_change_texture t = Add<biker_change_texture>(rider);
		t.env_textures = Textures("rider", 7);
		t.is_main_menu = menu;
		t.animator = rider;
		EngineHost.Clip(rider, "drive_loop", 1);
		EngineHost.Clip(rider, "die", 1.5f);
		return rider;
	}

	static GameObject Prefab<T>(string name) where T : Component, new()
	{
		// Add fills the fields first. EngineHost.Prefab then removes the object and its children
		// from the scene list, so Load never wakes it and frames never update it.
		GameObject g = new GameObject(name);
		Add<T>(g);
		return EngineHost.Prefab(g);
	}

	static GUITexture TouchButton(GameObject group, string name, float x, float y)
	{
		// x and y are fractions of the screen, because GUITexture.HitTest multiplies them by
		// Screen.width and Screen.height. The inset centres a 100-pixel square on that point. For
		// example, acc_btn at (0.89, 0.2) on a 1280 by 800 screen covers x 1089.2 to 1189.2 and y
		// 110 to 210.
		GUITexture t = Obj(name, parent: group, x: x, y: y).AddComponent<GUITexture>();
		t.pixelInset = new Rect(-50, -50, 100, 100);
		t.texture = new Texture2D { name = name };
		return t;
	}

	static void Box(GameObject g, Vector3 size, bool trigger, bool body)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		// The body matters: EngineHost.Physics sends OnTriggerEnter only when at least one of the
		// two colliders' objects has a Rigidbody.
		if (body) g.AddComponent<Rigidbody>().isKinematic = true;
	}

	static void Race()
	{
		AdManager();
		GameObject player = Obj("player", "Player", x: 32, y: 0.5f, z: 5);
		Box(player, new Vector3(1, 1.5f, 2), false, true);
		player.AddComponent<AudioSource>().clip = new AudioClip { name = "engine" };
		Add<sound_controller>(player);
		// The camera follows the player's offset; with the player at (32, 0.5, 5), the camera
		// starts at (32, 4.5, -3).
		GameObject cam = Obj("Main Camera", "MainCamera", player, 0, 4, -8);
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		play_audio sounds = Add<play_audio>(cam);
		sounds.explosion_pos = cam.transform;
		sounds.destroy_explosion = Prefab<auto_destroy>("destroy_explosion");
		day_night_controller cycle = Add<day_night_controller>(cam);
		cycle.main_light = Obj("light").AddComponent<Light>();
		cycle.rain_obj = Obj("rain");
		Add<rain_effect>(cycle.rain_obj);
		Add<camera_follow>(cam);
		GameObject music = Obj("music");
		AudioClip theme = Add<ingame_music>(music).clip1;
		music.GetComponent<AudioSource>().clip = theme;

		GameObject buttons = Obj("gui_buttons");
		player_controls drive = Add<player_controls>(player);
		// Two child bodies, each given a MeshRenderer so it has something to render.
		drive.childs = new[] { Obj("body0", parent: player), Obj("body1", parent: player) };
		foreach (GameObject body in drive.childs) body.AddComponent<MeshRenderer>();
		drive.animator = Rider(Obj("rider", parent: player), false);
		Add<rotate>(Obj("wheel", parent: player, z: 1));
		drive.rocket_pos = Obj("rocket_pos", parent: player, z: 2.5f).transform;
		drive.acc_gui = TouchButton(buttons, "acc_btn", 0.89f, 0.2f);
		drive.break_gui = TouchButton(buttons, "brake_btn", 0.7f, 0.19f);
		drive.fire_btn = TouchButton(buttons, "fire_btn", 0.5f, 0.2f);
		drive.left_btn = TouchButton(buttons, "left_btn", 0.08f, 0.2f);
		drive.right_btn = TouchButton(buttons, "right_btn", 0.25f, 0.2f);
		GameObject missile = Prefab<rocket>("rocket");
		// The rocket prefab gets a trigger box and a kinematic body, so it raises OnTriggerEnter
		// when it overlaps any other box.
		Box(missile, new Vector3(1, 1, 2), true, true);
		drive.rocket_prefab = missile;
		drive.explosion_prefab = Prefab<auto_destroy>("explosion");
		drive.side_way_prefab = Prefab<auto_destroy>("side_marker");

		GameObject close = Obj("close_call", parent: player);
		// This trigger box has no Rigidbody of its own. Its OnTriggerEnter therefore fires only
		// against objects that carry one, such as the AI cars.
		Box(close, new Vector3(6, 2, 3), true, false);
		close_call_trigger calls = Add<close_call_trigger>(close);
		calls.max_score_threhold = 500;
		calls.skid_handler = true;
		calls.left_skidmark = Obj("left_skidmark", parent: player, x: -0.3f);
		calls.right_skidmark = Obj("right_skidmark", parent: player, x: 0.3f);
		calls.instantiate_pt = close.transform;
		GameObject text = Prefab<text_effect>("floating_text");
		text.AddComponent<TextMesh>();
		calls.text_prefab = text;

		InGameGUI hud = Add<InGameGUI>(Obj("game_gui", "game_gui"));
		hud.gui_buttons = buttons;
		hud.fire_btn = drive.fire_btn;
		hud.final_distances = Rects(4);
		Buttons_Controller layout = Add<Buttons_Controller>(Obj("button_controller", "button_controller"));
		layout.acc_btn = drive.acc_gui.transform;
		layout.brake_btn = drive.break_gui.transform;
		layout.fire_btn = drive.fire_btn.transform;
		layout.left_btn = drive.left_btn.gameObject;
		layout.right_btn = drive.right_btn.gameObject;

		// Traffic: AI cars on layer 9, parked apart off the road until spawned.
		GameObject traffic = Obj("car_AI_controller", "car_AI_controller");
		GameObject[] cars = Enumerable.Range(0, 8).Select(i =>
		{
			// The eight cars sit at x = -50, -60 and so on down to -120, far from the road at x
			// 30.
			GameObject car = Obj("ai_car" + i, "AI_car", x: -50 - 10 * i, y: 0.5f);
			car.layer = 9;
			Box(car, new Vector3(2, 1.5f, 4), false, true);
			Obj("car_body", parent: car).AddComponent<MeshRenderer>();
			Add<car_AI>(car);
			return car;
		}).ToArray();
		traffic_flow_starter starter = Add<traffic_flow_starter>(traffic);
		starter.com2 = Add<enemy_spawner_controller>(traffic);
		starter.com1 = Add<enemy_spawner_reverse>(traffic);
		// Both spawners share one array of cars, and the reverse spawner starts disabled.
		starter.com1.enabled = false;
		starter.com1.enemies = starter.com2.enemies = cars;

		// Road: a ring of three pieces 100 long, each with its trigger halfway and its end marker.
		path_manager road = Add<path_manager>(Obj("path_manager", "path_manage"));
		road.paths = new GameObject[3];
		road.next_path = new Transform[3];
		for (int k = 0; k < 3; k++)
		{
			// The pieces sit at z 0, 100 and 200. Their triggers are at z 50, 150 and 250, and
			// their end markers at z 100, 200 and 300.
			GameObject piece = road.paths[k] = Obj("road" + k, x: 30, z: 100 * k);
			piece.AddComponent<MeshRenderer>();
			Add<change_texture>(piece).env_textures = Textures("road", 3);
			GameObject trigger = Obj("road_trigger" + k, parent: piece, z: 50);
			Box(trigger, new Vector3(20, 10, 1), true, false);
			Add<path_triggered>(trigger).my_trigger_no = k;
			road.next_path[k] = Obj("road_end" + k, parent: piece, z: 100).transform;
		}
		road.bridge = Obj("bridge");
		road.bridge.SetActive(false);

		// Track n uses locations 3n-2 to 3n; element 0 is not used.
		location_manager places = Add<location_manager>(Obj("location_manager"));
		places.locations = new GameObject[13];
		// Slot 0 stays null, and locations 1 to 12 all start inactive.
		for (int i = 1; i < 13; i++) (places.locations[i] = Obj("location" + i)).SetActive(false);
		places.night_lights = Obj("night_lights");
		places.night_lights.SetActive(false);
	}
}
