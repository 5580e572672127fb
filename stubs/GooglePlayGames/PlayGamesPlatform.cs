// Stand-in for Play Games sign-in and its boards: nothing reaches a server. Sign-in succeeds unless
// the host sets RefuseSignIn; scores and unlocked achievements are kept in memory for this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool RefuseSignIn;
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public bool signedIn;
		public readonly Dictionary<string, long> best = new Dictionary<string, long>();
		public readonly List<string> unlocked = new List<string>();

		public static void Activate() { Social.Active = Instance; }

		public ILocalUser localUser { get { return this; } }

		/// <summary>
		/// Sign-in answers at once from RefuseSignIn, with no prompt. The real platform signs in
		/// asynchronously.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			signedIn = !RefuseSignIn;
			MonoBehaviour.print("play games: sign-in " + (signedIn ? "succeeded" : "refused"));
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn && (!best.ContainsKey(board) || best[board] < score)) best[board] = score;
			MonoBehaviour.print("play games: score " + score + " to " + board + (signedIn ? "" : " refused"));
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn && progress >= 100 && !unlocked.Contains(achievementID)) unlocked.Add(achievementID);
			MonoBehaviour.print("play games: achievement " + achievementID + (signedIn ? " unlocked" : " refused"));
			callback(signedIn);
		}

		/// <summary>
		/// Only prints the best kept score, where the real call opens the leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string board)
		{
			long score;
			best.TryGetValue(board, out score);
			MonoBehaviour.print("play games: leaderboard " + board + " best " + score);
		}

		public void ShowAchievementsUI() { MonoBehaviour.print("play games: achievements unlocked: " + string.Join(", ", unlocked)); }
	}
}

namespace GooglePlayGames.BasicApi
{
	public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}

namespace GooglePlayGames.OurUtils
{
	static class Namespace { }
}
