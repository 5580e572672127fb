/*
 * Heads-up display, pause menu and end-of-run results for a driving session. Update copies run
 * statistics from the tagged Player's player_controls every frame until the run ends, and eases
 * three slide-in panels. OnGUI draws one of three screens in a 1280x800 layout scaled to the real
 * screen. call_game_end freezes the statistics and turns them into a cash reward. It adds that
 * reward to the "user_cash" stored in PlayerPrefs, saves a new best score, unlocks achievements,
 * and sends scores and ad requests to the object tagged "ad_manager" through SendMessage.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour {
	
	public GUISkin skin;
	
	private GameObject ads_obj;
	private float timer;
	
	private GameObject player;
	private player_controls player_script;
	
	private float native_width = 1280;
	private float native_height = 800;
	
	private float distance_travelled=0.0f;
	private int close_overtakes=0;
	
	private int temp_close_calls;
	
	private float hs_dis_travelled=0.0f;
	private float temp_hs;
	
	private float op_dir_dis=0.0f;
	
	private float temp_op_dir_dis;
	
	private float speed_of_car;
	
	/// <summary>
	/// These are static, so other scripts can read and set them without a reference. Statics keep
	/// their values across Application.LoadLevel, which is why OnEnable defaults control_modes and
	/// Start resets is_paused and car_destroyed.
	/// </summary>
	public static bool is_paused;
	public static int control_modes;
	public static int car_destroyed;
	
	/// <summary>
	/// Cash per category, filled once by call_game_end in this order: distance, close overtakes,
	/// keep_above_hs distance and opposite-lane distance. The results screen draws them one per
	/// cashierR slot.
	/// </summary>
	private int[] cashier = new int[4];
	private int final_cash;
	private int score;
	private int missile_count;
	
	private int highest_score;
	
	private bool flag_matrix_done;
	private float rx;
	private float ry;
	
	private GameObject button_controller;
	
	private bool flag;
	
	private bool is_hs;
	/// <summary>
	/// hs_threshold, opd_threshold and close_call_threshold are slide offsets in native pixels that
	/// Update eases between 0 and 275. A value of 0 means OnGUI does not draw that panel.
	/// </summary>
	private float hs_threshold;
	private bool is_opp_dir;
	private float opd_threshold;
	private bool is_close_call;
	private float close_call_threshold;
	
	public GameObject gui_buttons;
	
	public Texture2D speed_tray;
	public Rect speed_trayR;
	public Rect speed_textR;
	
	public Texture2D distance_tray;
	public Rect distance_trayR;
	public Rect distance_textR;
	
	public Texture2D hs_tray;
	public Rect hs_trayR;
	public Rect hs_textR;
	
	public Texture2D score_tray;
	public Rect score_trayR;
	public Rect score_textR;
	
	public Texture2D op_dir_tray;
	public Rect op_dir_trayR;
	public Rect op_dir_textR;
	
	public Texture2D combo_tray;
	public Rect combo_trayR;
	public Rect combo_textR;
	
	public Texture2D best;
	public Rect bestR;
	public Rect best_textR;
	
	public Texture2D missile_tray;
	public Rect missile_trayR;
	public Rect missile_textR;
	public Rect missile_seconds_text;
	private int missile_seconds;
	
	public Texture2D push_to_fire;
	public Rect push_to_fireR;
	
	public Rect[] cashierR = new Rect[4];
	
	//kuch pause acel vars
	public Texture2D pause_bg;
	public Rect pause_bgR;
	
	public GUIStyle pauseBtn;
	public Rect pauseBtnR;
	private bool showPause;
	
	public GUIStyle Resume;
	public Rect ResumeR;
	public GUIStyle Restart;
	public Rect RestartR;
	public GUIStyle Menu;
	public Rect MenuR;
	
	private bool game_end;
	public Texture fire_btn_green;
	public Texture fire_btn_red;
	public GUITexture fire_btn;
	
	public Texture2D final_bg;
	public Rect final_bgR;
	public Rect[] final_distances;
	public Rect final_scoresR;
	public Rect final_cashR;
	
	public Rect final_restartR;
	public Rect final_main_menuR;
	
	/// <summary>
	/// A value of 0 means no mode was ever set. Setting it to 1 gives the first session a mode, and
	/// a mode chosen later survives reloads because the field is static.
	/// </summary>
	private void OnEnable() {
		if(control_modes==0)
		{
			control_modes=1;
		}
	}
	
	// Use this for initialization
	private void Start(){
		button_controller = GameObject.FindGameObjectWithTag ("button_controller");

		is_paused=false;
		player=GameObject.FindGameObjectWithTag("Player");
		player_script=player.GetComponent("player_controls") as player_controls;
		highest_score=PlayerPrefs.GetInt("highest_score",0);
		
		ads_obj=GameObject.FindGameObjectWithTag("ad_manager");
		
		if(ads_obj!=null)
		{
			ads_obj.SendMessage("HideBanner");
		}
		
		// Scale factors from the 1280x800 layout to the screen; for example, 1920x1200 gives 1.5
		// and 1.5. They are computed once here, so every Rect in OnGUI is written in native
		// coordinates.
		rx = Screen.width / native_width;
		ry = Screen.height / native_height;
		
		// Reset each session because the static survives scene loads and call_game_end tests it
		// against the vehicle achievement tiers.
		car_destroyed=0;
		
	}
	
	// Update is called once per frame
	private void Update () {
		
		// Once call_game_end sets game_end, these copies stop changing, so the HUD values are
		// frozen.
		if(!game_end)
		{
			distance_travelled=player_script.total_distance;
		
		
			temp_hs=player_script.show_hs;
			temp_op_dir_dis=player_script.show_op_lane_dis;
			temp_close_calls=player_script.show_close_calls;
			missile_count=player_script.missiles_avail;
		
			// Each panel is shown only while its live player value is above zero. When the value
			// drops to zero, the panel slides back out instead of vanishing at once.
			if(temp_hs>0.0f){
				is_hs=true;
			}
			else{
				is_hs=false;
			}
			
			if(temp_op_dir_dis>0.0f){
				is_opp_dir=true;
			}
			else{
				is_opp_dir=false;
			}
			
			if(temp_close_calls>0){
				is_close_call=true;
			}
			else{
				is_close_call=false;
			}
		
		
			speed_of_car=player_script.player_speed*2.0f;
			missile_seconds=(int)player_script.missile_time;
			// Turns elapsed time into a countdown: a missile_time of 3.7 truncates to 3, which
			// shows 7s.
			missile_seconds=10-missile_seconds;
		
			score=player_script.total_score;
			
			// MoveTowards at 900 units per second takes a panel from 0 to 275 in about 0.31 s.
			// While paused, Time.deltaTime is 0, so the panels hold their position.
			if(is_hs && hs_threshold<275f){
				hs_threshold=Mathf.MoveTowards(hs_threshold,275f,900f*Time.deltaTime);
			}
			else if(!is_hs && hs_threshold>0.0f){
				hs_threshold=Mathf.MoveTowards(hs_threshold,0.0f,900f*Time.deltaTime);
			}
			
			if(is_close_call && close_call_threshold<275f){
				close_call_threshold=Mathf.MoveTowards(close_call_threshold,275f,900f*Time.deltaTime);
			}
			else if(!is_close_call && close_call_threshold>0.0f){
				close_call_threshold=Mathf.MoveTowards(close_call_threshold,0.0f,900f*Time.deltaTime);
			}
			
			if(is_opp_dir && opd_threshold<275f){
				opd_threshold=Mathf.MoveTowards(opd_threshold,275f,900f*Time.deltaTime);
			}
			else if(!is_opp_dir && opd_threshold>0.0f){
				opd_threshold=Mathf.MoveTowards(opd_threshold,0.0f,900f*Time.deltaTime);
			}
		}
	}
	
	private void OnGUI()
	{	
		// Applies the rx/ry scale to every GUI call in this OnGUI pass. The matrix must be set
		// before any drawing.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,0f,0f), Quaternion.identity,new Vector3(rx, ry, 1f));
		
		// The HUD shows while neither paused nor ended. The results screen shows once game_end is
		// set, even if the game is also paused. Otherwise the pause menu shows.
		if(showPause==false && !game_end)
		{
			if(GUI.Button(pauseBtnR,string.Empty,pauseBtn))
			{
				
				if(ads_obj!=null)
				{
					ads_obj.SendMessage("ShowInterstitial");
				}
			
			
				gui_buttons.SetActive(false);
				
				showPause=true;
				is_paused=true;
				// With a timeScale of 0, all deltaTime-driven motion stops, including the panel
				// easing in Update. The audio stays paused until Resume or Restart/Menu on the
				// pause screen clears it.
				Time.timeScale = 0.0f;
				AudioListener.pause=true;
			}
		
			GUI.DrawTexture(bestR,best);
			GUI.Label(best_textR, highest_score.ToString(), skin.customStyles[1]);
		
			GUI.DrawTexture(score_trayR,score_tray);
			GUI.Label(score_textR, score.ToString(), skin.customStyles[0]);
			
			
			
			GUI.DrawTexture(speed_trayR,speed_tray);
			GUI.Label(speed_textR,speed_of_car.ToString("0")+" KmH", skin.customStyles[2]);
			GUI.DrawTexture(distance_trayR,distance_tray);
			GUI.Label(distance_textR,distance_travelled.ToString("0.00")+" km", skin.customStyles[3]);
		
			GUI.DrawTexture(missile_trayR, missile_tray);
			GUI.Label(missile_textR,"x"+missile_count.ToString(), skin.customStyles[2]);
		
			// The fire button texture changes only while missiles remain. At zero it keeps
			// whatever texture it had last.
			if(missile_count>0)
			{
				if(player_script.flag_missile_fired)
				{
					GUI.Label(missile_seconds_text,missile_seconds.ToString()+"s",skin.customStyles[0]);
					fire_btn.texture=fire_btn_green;
				}
				else{
					
					fire_btn.texture=fire_btn_red;
				}
			}
		
		
		
			if(hs_threshold!=0.0f){
				// This panel enters from the right: at the full offset of 275, the tray x is
				// 1294-275=1019 and the text x is 1491-275=1216.
				hs_trayR.x=1294-hs_threshold;
				hs_textR.x=1491-hs_threshold;
			
				GUI.DrawTexture(hs_trayR,hs_tray);
				GUI.Label(hs_textR,temp_hs.ToString("0.00"), skin.customStyles[0]);
			}
		
			if(opd_threshold!=0.0f){
				// This panel and the close-call panel enter from the left: at 275, the tray x is
				// -247+275=28 and this text x is -196+275=79.
				op_dir_trayR.x=-247+opd_threshold;
				op_dir_textR.x=-196+opd_threshold;
			
			
			
				GUI.DrawTexture(op_dir_trayR,op_dir_tray);
				GUI.Label(op_dir_textR,temp_op_dir_dis.ToString("0.00"), skin.customStyles[0]);
			}
		
			if(close_call_threshold!=0.0f){
				combo_trayR.x=-247+close_call_threshold;
				combo_textR.x=-211+close_call_threshold;
			
			
			
				GUI.DrawTexture(combo_trayR,combo_tray);
				GUI.Label(combo_textR,"x"+temp_close_calls.ToString(), skin.customStyles[0]);
			}
		}
		else if(game_end)
		{
			
			
			GUI.DrawTexture(final_bgR,final_bg);
			
			GUI.Label(final_distances[0],distance_travelled.ToString("0.00"), skin.customStyles[0]);
			GUI.Label(final_distances[1],close_overtakes.ToString(), skin.customStyles[0]);
			GUI.Label(final_distances[2],hs_dis_travelled.ToString("0.00"), skin.customStyles[0]);
			GUI.Label(final_distances[3],op_dir_dis.ToString("0.00"), skin.customStyles[0]);
			
			// Both cashierR and final_distances need at least four entries.
			for(int i=0;i<4;i++){
				GUI.Label(cashierR[i],cashier[i].ToString(),skin.customStyles[0]);
			}
			
			GUI.Label(final_cashR,final_cash.ToString(), skin.customStyles[4]);
			GUI.Label(final_scoresR,score.ToString(), skin.customStyles[4]);
			
			if(GUI.Button(final_restartR,string.Empty,Restart))
			{
				gui_buttons.SetActive(false);
				// Time.timeScale is global and persists across LoadLevel, so it is set back to 1
				// before loading the next scene.
				Time.timeScale = 1.0f;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(final_main_menuR,string.Empty,Menu))
			{
				gui_buttons.SetActive(false);
				Time.timeScale = 1.0f;
				Application.LoadLevel("main_menu2");
			}
		}
		else {
			
			
			GUI.DrawTexture(pause_bgR,pause_bg);
			
			if(GUI.Button(ResumeR,string.Empty,Resume))
			{
				// Undoes each pause step and shows gui_buttons again.
				gui_buttons.SetActive(true);
				
				showPause=false;
				is_paused=false;
				Time.timeScale = 1.0f;
				AudioListener.pause=false;
			}
			
			if(GUI.Button(RestartR,string.Empty,Restart))
			{
				gui_buttons.SetActive(false);
				showPause=false;
				is_paused=false;
				Time.timeScale = 1.0f;
				AudioListener.pause=false;
				Application.LoadLevel(Application.loadedLevel);
			}
			if(GUI.Button(MenuR,string.Empty,Menu))
			{
				gui_buttons.SetActive(false);
				showPause=false;
				is_paused=false;
				Time.timeScale=1.0f;
				AudioListener.pause=false;
				Application.LoadLevel("main_menu2");
			}
		}
	}
	
	/// <summary>
	/// Runs only once per session; later calls return at the game_end guard. From the next OnGUI
	/// pass, the results screen replaces the HUD.
	/// </summary>
	public void call_game_end()
	{
		if(!game_end) {
			gui_buttons.SetActive(false);
			game_end=true;
			
			
			// score is the last value Update copied, and it is saved only if it beats the stored
			// best.
			if(score>highest_score){
				PlayerPrefs.SetInt("highest_score",score);
			}
		
			// These values are read directly from player_script, so the results use the final
			// totals.
			distance_travelled=player_script.total_distance;
			close_overtakes=player_script.close_calls;
			hs_dis_travelled=player_script.keep_above_hs;
			op_dir_dis=player_script.opposit_lane_dis;
		
		
			//calculate cash
			cashier[0]=(int)distance_travelled/2;
			cashier[1]=close_overtakes*5;
			cashier[2]=(int)(hs_dis_travelled/2f*2f);
			cashier[3] = (int)op_dir_dis;
			
			final_cash=cashier[0]+cashier[1]+cashier[2]+cashier[3];
			
			//save it in user cash
			int temp_cash =PlayerPrefs.GetInt("user_cash",0);
			temp_cash=temp_cash+final_cash;
			
			PlayerPrefs.SetInt("user_cash",temp_cash);
			
			
			// Each check runs only when its lowest tier is reached; inside, all three tiers are
			// tested again.
			if(distance_travelled>=50)
			{
				check_for_distance_ach();
			}
			
			if(close_overtakes>=15)
			{
				check_for_close_call_ach();
			}
			if(score>=20000)
			{
				check_for_score_ach();
			}
			if(car_destroyed>=5)
			{
				check_for_veh_des_ach();
			}
			
			// Scores and ads go through SendMessage only when an object tagged "ad_manager" was
			// found in Start.
			if(ads_obj){
				ads_obj.SendMessage("submit_scores",score);
				ads_obj.SendMessage("ShowInterstitial");
			}
			
		}
	}
	
	public void check_for_distance_ach()
	{
		// Each tier unlocks once: after its ach_N key is set to 1, later runs skip it. unlock_ach
		// receives the tier number.
		if(PlayerPrefs.GetInt("ach_1",0)==0 && distance_travelled>=50)
		{
			PlayerPrefs.SetInt("ach_1",1);
			PlayerPrefs.SetInt("ach_unlocked_1",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",1);
		}
		if(PlayerPrefs.GetInt("ach_2",0)==0 && distance_travelled>=100)
		{
			PlayerPrefs.SetInt("ach_2",1);
			PlayerPrefs.SetInt("ach_unlocked_2",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",2);
		}
		if(PlayerPrefs.GetInt("ach_3",0)==0 && distance_travelled>=200)
		{
			PlayerPrefs.SetInt("ach_3",1);
			PlayerPrefs.SetInt("ach_unlocked_3",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",3);
		}
	}
	
	public void check_for_score_ach()
	{
		// GetInt with no default returns 0 for a missing key, so these checks behave like the
		// distance ones.
		if(PlayerPrefs.GetInt("ach_4")==0 && score>=20000)
		{
			PlayerPrefs.SetInt("ach_4",1);
			PlayerPrefs.SetInt("ach_unlocked_4",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",4);
		}
		if(PlayerPrefs.GetInt("ach_5")==0 && score>=75000)
		{
			PlayerPrefs.SetInt("ach_5",1);
			PlayerPrefs.SetInt("ach_unlocked_5",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",5);
		}
		if(PlayerPrefs.GetInt("ach_6")==0 && score>=150000)
		{
			PlayerPrefs.SetInt("ach_6",1);
			PlayerPrefs.SetInt("ach_unlocked_6",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",6);
		}
	}
	
	public void check_for_close_call_ach()
	{
		// Close-call tiers are 15, 25 and 50.
		if(PlayerPrefs.GetInt("ach_7")==0 && close_overtakes>=15)
		{
			PlayerPrefs.SetInt("ach_7",1);
			PlayerPrefs.SetInt("ach_unlocked_7",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",7);
		}
		if(PlayerPrefs.GetInt("ach_8")==0 && close_overtakes>=25)
		{
			PlayerPrefs.SetInt("ach_8",1);
			PlayerPrefs.SetInt("ach_unlocked_8",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",8);
		}
		if(PlayerPrefs.GetInt("ach_9")==0 && close_overtakes>=50)
		{
			PlayerPrefs.SetInt("ach_9",1);
			PlayerPrefs.SetInt("ach_unlocked_9",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",9);
		}
	}
	
	public void check_for_veh_des_ach()
	{
		// car_destroyed is the static counter reset in Start; its tiers are 5, 10 and 15.
		if(PlayerPrefs.GetInt("ach_10")==0 && car_destroyed>=5)
		{
			PlayerPrefs.SetInt("ach_10",1);
			PlayerPrefs.SetInt("ach_unlocked_10",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",10);
		}
		if(PlayerPrefs.GetInt("ach_11")==0 && car_destroyed>=10)
		{
			PlayerPrefs.SetInt("ach_11",1);
			PlayerPrefs.SetInt("ach_unlocked_11",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",11);
		}
		if(PlayerPrefs.GetInt("ach_12")==0 && car_destroyed>=15)
		{
			PlayerPrefs.SetInt("ach_12",1);
			PlayerPrefs.SetInt("ach_unlocked_12",1);
			if(ads_obj) ads_obj.SendMessage("unlock_ach",12);
		}
	}
}
