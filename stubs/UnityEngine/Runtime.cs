// Stand-in for the engine: time, screen, input, saved prefs, the application and the social API.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed sixtieth of a second, scaled by timeScale. Unity measures the
		/// real time since the last frame.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
		public static int sleepTimeout;
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), was = new HashSet<KeyCode>();
		internal static List<Touch> touchList = new List<Touch>();
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !was.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && was.Contains(key); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary. Unity's PlayerPrefs are written to disk and survive
		/// a restart.
		/// </summary>
		internal static Dictionary<string, object> saved = new Dictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return saved.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static string GetString(string key) { object v; return saved.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { saved[key] = value; }
	}

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Application
	{
		/// <summary>
		/// Always Android here, while Unity reports the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return EngineHost.sceneNames.IndexOf(EngineHost.Scene); } }
		public static void LoadLevel(string name) { EngineHost.pending = name; }
		public static void LoadLevel(int index) { EngineHost.pending = EngineHost.sceneNames[index]; }
		public static void OpenURL(string url) { EngineHost.Write("open URL: " + url); }
		public static void Quit() { EngineHost.Write("quit"); EngineHost.Quit = true; }
	}

	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
