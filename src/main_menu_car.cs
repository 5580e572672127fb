/*
 * Runs the main menu as an immediate-mode GUI whose screen is chosen by five flags. The main
 * screen draws only while is_location, is_game_mode, is_settings, is_quit and is_info are all
 * false. Awake restores the mute and control-mode settings from PlayerPrefs and copies them into
 * GameManager and InGameGUI. Start asks the ad_manager object for ads, and Update keeps total_cash
 * in step with the saved cash. Picking a location sets the static location_selected, which the
 * scene scripts read, and picking a game mode then loads the car_selection scene.
 */
using UnityEngine;


public class main_menu_car : MonoBehaviour 
{
	public static int game_mode;
	/// <summary>
	/// 0 until a location is picked. The buttons set 1 for desert, 2 for beach, 3 for desert night
	/// and 4 for beach night.
	/// </summary>
	public static int location_selected=0;
	
	public GUISkin skin;
	
	int location_index;
	bool is_location=false;
	bool is_game_mode=false;
	bool is_car_seletion=false;
	bool is_settings=false;
	bool is_quit=false;
	bool is_info=false;
	bool isMusicMute=false;
	bool isSoundMute=false;
	GameObject ads_obj;
	
	/// <summary>
	/// Indexed 1 and 2 for the two night tracks, and entry 0 is not read. track_pricesR and
	/// lock_texR use the same indices.
	/// </summary>
	public int[] track_prices;
	public Rect[] track_pricesR;	
	
	
	int total_cash;
	float native_width = 1280;
    float native_height = 800;
	int max_locations=1;
	public GameObject[] locations;
	
	// MAIN MENU VARIABLES
	public Texture2D logo;
	public Rect logoR;
	
	public GUIStyle play_btn;
	public Rect play_btnR;
	
	public GUIStyle game_btn;
	public Rect game_btnR;
	
	public GUIStyle rate_btn;
	public Rect rate_btnR;
	
	public GUIStyle sound_btn;
	public Rect soundR;
	
	public GUIStyle music_btn;
	public Rect music_btnR;
	
	public GUIStyle desert;
	public Rect desertR;
	
	public GUIStyle desert_night;
	public Rect desert_nightR;
	
	public GUIStyle beach;
	public Rect beachR;
	
	public GUIStyle beach_night;
	public Rect beach_nightR;
	
	public GUIStyle back;
	public Rect backR;
	
	public GUIStyle one_way;
	public Rect one_wayR;
	
	public GUIStyle two_way;
	public Rect two_wayR;
	
	// LOCATION SELECTION SCREEN OBJECTS
	public Texture2D location_sel_bg;
	public Texture2D lock_tex;
	public Rect[] lock_texR;
	
	public GUIStyle buy_btn;
	public Rect buy_btnR;
	
	public Texture2D money_label;
	public Rect money_labelR;
	public Rect cash_label_textR;
	
	
	
	public GUIStyle leaderboard;
	public Rect leaderboardR;
	
	public GUIStyle ach;
	public Rect achR;
	
	public GUIStyle settings;
	public Rect settingsR;
	
	public Texture2D setting_bg;
	public Rect settings_bgR;
	
	
	public Texture2D[] control_modes;
	public Rect control_mode;
	
	public GUIStyle set_back;
	public Rect set_backR;
	
	public GUIStyle set_next;
	public Rect set_nextR;
	
	public GUIStyle set_prev;
	public Rect set_prevR;
	
	public Texture2D quit_bg;
	public Rect quit_bgR;
	public GUIStyle yes;
	public Rect yesR;
	
	public GUIStyle no;
	public Rect noR;
	
	public GUIStyle quit_btn;
	public Rect quit_btnR;
	
	public Texture2D info;
	public GUIStyle info_btn;
	public Rect info_btnR;
	
	/// <summary>
	/// Stays within 1 to 2 after Awake. It also indexes control_modes, which therefore needs at
	/// least three entries.
	/// </summary>
	int control_mode_index;
	
	float x_threshold;
	bool is_main=true;
	void Awake()
	{
	
		// Start, several buttons and check_ach all send messages to this object, so it must be
		// found here.
		ads_obj=GameObject.FindGameObjectWithTag("ad_manager");

		// A saved "yes" means muted; any other value, including a key never saved, leaves music
		// on. The button's normal look is replaced by its active look when muted and by its
		// focused look when not, so the button shows the current state.
		if(PlayerPrefs.GetString("Music")=="yes")
		{
			isMusicMute=true;			
			music_btn.normal=music_btn.active;
		}
		else
		{
			isMusicMute=false;
			music_btn.normal=music_btn.focused;
		}
				
		
			
		// Same rule as music: "yes" means sound is muted.
		if(PlayerPrefs.GetString("Sound")=="yes")
		{			
			isSoundMute=true;			
			sound_btn.normal=sound_btn.active;
		}
		else
		{			
			isSoundMute=false;
			sound_btn.normal=sound_btn.focused;
		}
		GameManager.isSoundMute=isSoundMute;
		GameManager.isMusicMute=isMusicMute;
		
			
		// GetInt returns 0 when nothing is saved, so 0 counts as a first run and is replaced by
		// mode 1, which is saved straight away.
		control_mode_index=PlayerPrefs.GetInt("control_modes");
		if(control_mode_index==0)
		{
			control_mode_index=1;
			InGameGUI.control_modes=control_mode_index;
			PlayerPrefs.SetInt("control_modes",1);
		}
		else
		{
			InGameGUI.control_modes=control_mode_index;
		}
		
	}
	
void Start()
{	

		ads_obj.SendMessage("ShowBanner");
		ads_obj.SendMessage("ShowInterstitial");
}
void Update()
{
	// Escape closes only the info screen; the other screens ignore it.
	if(Input.GetKeyDown(KeyCode.Escape))
	{
		if(is_info)
		{
			is_info=false;
		}
	}
	
			// Moves this object 40 units per second along its local z axis.
			this.transform.Translate(0,0,40*Time.deltaTime);
				
		
		// Reloaded every frame, so the shown cash follows the saved value, including right after a
		// purchase.
		total_cash=PlayerPrefs.GetInt("user_cash");
		
}


void OnGUI()
{
	
	
	
// Scales the 1280x800 layout to the screen. For example, on 1920x1200 both factors are 1.5, so a
// Rect at x 100 draws at 150. Width and height scale separately, so other aspect ratios stretch
// the layout.
float r_W = Screen.width / native_width;
        float r_H = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, 
        new Vector3 (r_W, r_H, 1)); 
        // +++++ SET GUI MATRIX +++++
	
	if(!is_location && !is_game_mode && !is_settings && !is_quit && !is_info)
		{
			// The screen blocks are checked in order within one pass, so a button that sets a flag
			// here, such as play, lets the matching screen below draw in the same frame.
			is_main=true;
			GUI.DrawTexture(logoR,logo);	
			if(GUI.Button(play_btnR,"",play_btn))
			{
				is_location=true;
				ads_obj.SendMessage("ShowInterstitial");
							
			}
			if(GUI.Button(game_btnR,"",game_btn))
			{				
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Belderix%20Studios&hl=en");	
			}
			if(GUI.Button(rate_btnR,"",rate_btn))
			{
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.belderix.highway.moto.racer3d");
			}
			// The saved string, GameManager.isSoundMute and the button look change together, so
			// they still agree on the next launch.
			if(GUI.Button(soundR,"",sound_btn))
			{
				if(!isSoundMute)
				{
						sound_btn.normal=sound_btn.active;
						isSoundMute=true;
						PlayerPrefs.SetString("Sound","yes");
						GameManager.isSoundMute=true;
				}
				else
				{
						sound_btn.normal=sound_btn.focused;
						isSoundMute=false;
						PlayerPrefs.SetString("Sound","no");
						GameManager.isSoundMute=false;
				}
				
			}
			if(GUI.Button(music_btnR,"",music_btn))
			{
				if(!isMusicMute)
				{
						music_btn.normal=music_btn.active;
						isMusicMute=true;
						PlayerPrefs.SetString("Music","yes");
						GameManager.isMusicMute=true;
				}
				else
				{
						music_btn.normal=music_btn.focused;
						isMusicMute=false;
						PlayerPrefs.SetString("Music","no");
						GameManager.isMusicMute=false;
				}
			}
			
			
			if(GUI.Button(leaderboardR,"",leaderboard))
			{
				ads_obj.SendMessage("show_leads");
			}
			if(GUI.Button(achR,"",ach))
			{
				// Pushes each saved achievement unlock to the ad manager before its achievement
				// view opens.
				check_ach();
				ads_obj.SendMessage("show_ach");
			}
			if(GUI.Button(settingsR,"",settings))
			{
				is_settings=true;
			}
			if(GUI.Button(quit_btnR,"",quit_btn))
			{
					is_quit=true;
			}
			if(GUI.Button(info_btnR,"",info_btn))
			{
					is_info=true;
			}
		}
		else
		{			
			is_main=false;
		}
		if(is_location)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),location_sel_bg);
			
			
			if(GUI.Button(backR,"",back))
			{				
				is_location=false;					
			}
			if(GUI.Button(desertR,"",desert))
			{				
				location_selected=1;
				is_location=false;
				is_game_mode=true;
			}
			if(GUI.Button(beachR,"",beach))
			{				
				location_selected=2;
				is_location=false;
				is_game_mode=true;
			}
			// A saved 1 under track_locked1 makes the desert-night button select location 3.
			// Otherwise the button tries to buy the track, and a lock and the price are drawn over
			// it.
			if(PlayerPrefs.GetInt("track_locked1")==1)
			{
				if(GUI.Button(desert_nightR,"",desert_night))
				{					
					location_selected=3;
					is_location=false;
					is_game_mode=true;
				}
			}
			else
			{
				if(GUI.Button(desert_nightR,"",desert_night))
				{
					// Cash must be greater than the price, not equal to it. With 500 cash and a
					// price of 500 nothing happens; with 600 the cash drops to 100 and the track
					// is saved as bought. Selecting it then takes a second press.
					if(total_cash>track_prices[1])
					{
						total_cash-=track_prices[1];
						PlayerPrefs.SetInt("user_cash",total_cash);
						
						PlayerPrefs.SetInt("track_locked1",1);
					}
				}
				GUI.DrawTexture(lock_texR[1],lock_tex);
				GUI.Label(track_pricesR[1],track_prices[1].ToString(),skin.customStyles[6]);				
			}
			
			// Same buy-or-select logic for the beach-night track, location 4, using index 2.
			if(PlayerPrefs.GetInt("track_locked2")==1)
			{
				if(GUI.Button(beach_nightR,"",beach_night))
				{							
					location_selected=4;
					is_location=false;
					is_game_mode=true;
				}
			}
			else
			{
				if(GUI.Button(beach_nightR,"",beach_night))
				{
					if(total_cash>track_prices[2])
					{
						total_cash-=track_prices[2];
						PlayerPrefs.SetInt("user_cash",total_cash);
						
						PlayerPrefs.SetInt("track_locked2",1);
					}
				}	
				GUI.DrawTexture(lock_texR[2],lock_tex);
				GUI.Label(track_pricesR[2],track_prices[2].ToString(),skin.customStyles[6]);
			}
			
			GUI.DrawTexture(money_labelR,money_label);	
			GUI.Label(cash_label_textR, total_cash.ToString(),skin.customStyles[5]);
			
			}		
			
		if(is_game_mode)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),location_sel_bg);
			if(GUI.Button(backR,"",back))
			{				
				is_location=true;
				is_game_mode=false;					
			}
			if(GUI.Button(one_wayR,"",one_way))
			{
				main_menu.game_mode=1;
				Application.LoadLevel("car_selection");	
			}
			if(GUI.Button(two_wayR,"",two_way))
			{
				main_menu.game_mode=2;
				Application.LoadLevel("car_selection");	
			}
			GUI.DrawTexture(money_labelR,money_label);	
			GUI.Label(cash_label_textR, total_cash.ToString(),skin.customStyles[5]);
		}
		
		if(is_settings)
		{			
			GUI.DrawTexture(settings_bgR,setting_bg);			
			
			if(GUI.Button(set_backR,"",set_back))
			{				
				is_settings=false;					
			}
			// Next and previous cycle the control mode between 1 and 2. From 2, next gives 3,
			// which wraps to 1; from 1, previous gives 0, which wraps to 2. Each change is saved
			// and copied to InGameGUI.control_modes.
			if(GUI.Button(set_nextR,"",set_next))
			{				
				control_mode_index++;
				if(control_mode_index>2)
					{
						control_mode_index=1;
						
					}
					InGameGUI.control_modes=control_mode_index;
						PlayerPrefs.SetInt("control_modes",control_mode_index);
				
			}
			if(GUI.Button(set_prevR,"",set_prev))
			{				
				control_mode_index--;
				if(control_mode_index<1)
					{
						control_mode_index=2;												
					}
					InGameGUI.control_modes=control_mode_index;
						PlayerPrefs.SetInt("control_modes",control_mode_index);
			}
			
			GUI.Label(control_mode, control_modes[control_mode_index]);
			
		}
		if(is_quit)
		{			
			GUI.DrawTexture(quit_bgR,quit_bg);			
			
			if(GUI.Button(yesR,"",yes))
			{				
				Application.Quit();					
			}
			if(GUI.Button(noR,"",no))
			{				
				is_quit=false;					
			}
			
		}
		if(is_info)
		{
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),info);
			if(GUI.Button(backR,"",back))
			{				
				is_info=false;					
			}
		}
		
}


		
	
	public void check_ach()
	{
		// Sends unlock_ach with the number of each of the 12 achievement keys saved as 1. Keys
		// never saved read as 0 and are skipped.
		for(int i=1;i<=12;i++)
		
		{
			if(PlayerPrefs.GetInt("ach_unlocked_"+i.ToString())==1)
			{
				ads_obj.SendMessage("unlock_ach",i);
			}
		}
	}
	
}
