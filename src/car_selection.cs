/*
 * Car picker screen: the next and previous buttons cycle car_index through 1 to 6 and publish it
 * in the static car_selected. A car whose "car_lockedN" PlayerPrefs key holds 1 can be played,
 * which loads "level2". Any other car shows a price and a buy button that spends the stored
 * "user_cash" and sets that key.
 */
using UnityEngine;

public class car_selection : MonoBehaviour {
	public GUISkin skin;
	
	private float native_width = 1280;
	private float native_height = 800;
	
	public GameObject[] cars;
	public Texture2D[] car_settings;
	public Rect car_settingsR;
	
	private int car_index=0;
	private int last_car_selected=0;
	
	public GUIStyle next_btn;
	public Rect next_btnR;

	public GUIStyle prev_btn;
	public Rect prev_btnR;
	
	public GUIStyle play_btn;
	public Rect play_btnR;
	
	public GUIStyle back;
	public Rect backR;
	
	
	public Texture2D lock_tex;
	public Rect lock_texR;
	
	public GUIStyle buy_btn;
	public Rect buy_btnR;
	
	
	public int[] car_prices;
	public Rect car_pricesR;
	public Rect cash_label_textR;
	public Texture2D money_label;
	public Rect money_labelR;
	public Texture2D title;
	public Rect titleR;
	
	private int total_cash;
	/// <summary>
	/// car_index wraps below this value, so index 0 is never shown. The car_settings and car_prices
	/// arrays therefore need at least seven entries.
	/// </summary>
	private int max_cars=7;
	public static int car_selected;
	
	private GameObject ads_obj;
	
	private void OnEnable() {
		ads_obj=GameObject.FindGameObjectWithTag("ad_manager");
	}

	// Use this for initialization
	private void Start () {
		car_index=1;
		if(Application.platform != RuntimePlatform.WindowsEditor) 
		{
			ads_obj.SendMessage("ShowInterstitial");
		}
		// Stored again on every Start, so cars 1 and 2 always count as playable.
		PlayerPrefs.SetInt("car_locked1",1);
		PlayerPrefs.SetInt("car_locked2",1);
	}
	
	// Update is called once per frame
	private void Update () {
		// Re-read every frame so a purchase or earned cash shows at once.
		total_cash = PlayerPrefs.GetInt("user_cash");
	}
	
	private void OnGUI () {
		
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,0f,0f), Quaternion.identity,new Vector3(rx, ry, 1f));
		
		
		
		GUI.DrawTexture(titleR, title);
		
		if(GUI.Button(next_btnR,string.Empty,next_btn)) {
			car_index+=1;
			
			// The index wraps: 6 plus 1 gives 7, which returns to 1; 1 minus 1 gives 0, which goes
			// to 6.
			if(car_index>=max_cars) {
				car_index=1;
			}
			car_selected=car_index;
		}
		
		if(GUI.Button(prev_btnR,string.Empty,prev_btn)) {
			car_index-=1;
			
			if(car_index<=0) {
				car_index=max_cars-1;
			}
			car_selected=car_index;
		}
		
		GUI.DrawTexture(car_settingsR,car_settings[car_index]);
		GUI.DrawTexture(money_labelR,money_label);
		GUI.Label(cash_label_textR,total_cash.ToString(), skin.customStyles[5]);
		
		
		if(GUI.Button(backR,string.Empty,back)) {
			Application.LoadLevel("main_menu2");
		}
		
		string temp_car="car_locked"+car_index.ToString();
		// The stored value 1 is what unlocks Play. A missing key reads as 0, so that car shows the
		// buy button.
		if(PlayerPrefs.GetInt(temp_car)==1) {
			if(GUI.Button(play_btnR,string.Empty,play_btn)) {
				car_selected=car_index;
				Application.LoadLevel("level2");
			}
		}
		else {
			if(GUI.Button(play_btnR,string.Empty,buy_btn)) {
				// The cash must exceed the price: with 5000 cash and a price of 5000, nothing is
				// bought. The new balance is saved before the car's key is set.
				if(total_cash>car_prices[car_index]) {
					total_cash=total_cash-car_prices[car_index];
					PlayerPrefs.SetInt("user_cash",total_cash);
					PlayerPrefs.SetInt("car_locked"+car_index.ToString(),1);
				}
			}
			
			GUI.DrawTexture(lock_texR,lock_tex);
			GUI.Label(car_pricesR,car_prices[car_index].ToString(), skin.customStyles[6]);
		}
	}
}
