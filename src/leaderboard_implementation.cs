/*
 * Wraps Google Play Games sign-in, leaderboard and achievements through Unity's Social API. It
 * activates the platform once per run and keeps the login result in a static flag shared by all
 * instances.
 */
using UnityEngine;
using GooglePlayGames;

public class leaderboard_implementation : MonoBehaviour {
	
	public static bool once_called = false;
	static bool is_login;
	static bool test_flag;
	public string[] achievments;
	
	void Awake() {
		if (!once_called) {
			once_called = true;
			PlayGamesPlatform.Activate();
		}
	}
	
	void Start () {
		if (!is_login) {
			login_user();
		}
	}
	
	public void login_user() {
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				is_login = true;
			} else {
				is_login = false;
			}
		});
	}
	
	public void submit_scores(int score) {
		Social.ReportScore(score,"LEADERBOARD_ID_PLACEHOLDER",(bool success) => {
			if(success) {
				test_flag = true;
			}
		});
	}
	
	public void show_leads() {
		// Without a login this only starts sign-in; the leaderboard opens on a later call.
		if (is_login) {
			((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
		} else {
			login_user();
		}
	}
	
	
	
	
	
	public void show_ach() {
		Social.ShowAchievementsUI();
	}
	
	public void unlock_ach(int no) {
		Social.ReportProgress(achievments[no],100,(bool success) => {
			if(success) {
				// On success, the achievement is recorded locally with value 2 under ach_unlocked_
				// plus its index.
				PlayerPrefs.SetInt("ach_unlocked_"+no,2);
				Social.ShowAchievementsUI();
			}
		} );
	}
		
	
}
