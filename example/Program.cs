using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, starts the one named by the first argument (main_menu2 when none),
/// seeds Random, then plays the commands read from standard input, one a line. It exits with 1 when a
/// command could not be carried out.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		EngineHost.Load(args.Length > 0 ? args[0] : "main_menu2");
		EngineHost.Seed(1);
		int status = 0;
		string line;
		while (!EngineHost.Quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			int n = w.Length > 2 && w[0] != "click" ? int.Parse(w[2]) : 1;
			switch (w[0])
			{
				case "wait":
					Run(int.Parse(w[1]));
					break;
				case "click":
					string name = line.Trim().Substring(6).Trim();
					if (!Click(name)) { Console.WriteLine("no button " + name + " on the screen"); status = 1; }
					break;
				case "hold":
					Hold(n, w[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
					break;
				case "press":
					Hold(1, Enum.Parse<KeyCode>(w[1]));
					Run(1);
					break;
				case "touch":
					Touch(w[1], n);
					break;
				case "tilt":
					EngineHost.Tilt = float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture);
					Run(n);
					EngineHost.Tilt = 0;
					break;
				case "screen":
					foreach (Drawn d in EngineHost.Drawn) Console.WriteLine("  " + d);
					break;
				default:
					Console.WriteLine("unknown command " + w[0]);
					status = 1;
					break;
			}
		}
		return status;
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames && !EngineHost.Quit; i++) EngineHost.Frame();
	}

	/// <summary>Clicks, in one frame, the button drawn last frame named so, then runs a frame that draws what
	/// it opened. False when no such button was drawn.</summary>
	public static bool Click(string name)
	{
		Drawn[] found = EngineHost.Drawn.Where(d => d.kind == "button" && d.name == name).ToArray();
		if (found.Length == 0) return false;
		Rect r = found[0].rect;
		EngineHost.Click = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		Run(2);
		return true;
	}

	public static void Hold(int frames, params KeyCode[] keys)
	{
		EngineHost.Keys.UnionWith(keys);
		Run(frames);
		EngineHost.Keys.Clear();
	}

	/// <summary>Touches the middle of the GUI texture on the object named so for a number of frames.</summary>
	public static void Touch(string name, int frames)
	{
		GUITexture t = EngineHost.Find(name).GetComponent<GUITexture>();
		Vector3 p = t.transform.position;
		Vector2 at = new Vector2(p.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2);
		for (int i = 0; i < frames && !EngineHost.Quit; i++)
		{
			EngineHost.Touches.Clear();
			EngineHost.Touches.Add(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
			EngineHost.Frame();
		}
		EngineHost.Touches.Clear();
	}
}
