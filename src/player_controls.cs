/*
 * Drives the player's vehicle each frame: it reads device tilt, on-screen touch buttons and arrow
 * keys, eases speed toward a target with Lerp, moves forward along z and steers along x between
 * two road edges. Awake sets top speed and steering gain from the selected car, and Start finds
 * the AI car spawner and the in-game GUI by tag, so both tagged objects must exist. Update also
 * keeps distance statistics, fires rockets under a cooldown tied to the static rocket.rocket_exist
 * flag, and asks the spawner for cars at a distance interval. OnCollisionEnter either makes a slow
 * hit survivable, with a blink and recovery, or starts the death animation, after which Update
 * ends the game.
 */
using UnityEngine;
using System.Collections;

public class player_controls : MonoBehaviour {

	public GameObject[] childs;
	/// <summary>
	/// Replaced in Awake by childs[1], so childs needs at least two entries.
	/// </summary>
	public GameObject child;
	public GUIText dummy;
	GameObject AI_car_spawner;

    private float normalizedSpeed = 0.2f;
    private Vector3 euler = Vector3.zero;
    MeshRenderer child_mesh;
	/// <summary>
	/// Forward speed in units per second, since Update moves by player_speed * Time.deltaTime.
	/// </summary>
	[HideInInspector] public float player_speed;
	bool flag_collided;
	
	float target_pos_x;
	float last_z_pos;
	float current_z_dis;
	/// <summary>
	/// Blink cycle after a slow hit: the child is hidden while timer &lt; WaitTime (0.2 s), shown
	/// after that, and the timer wraps at ResetPoint (0.4 s).
	/// </summary>
	float WaitTime=0.2f;
	/// <summary>
	/// Per-frame Lerp fraction: accelerating uses 0.008/3 ≈ 0.00267, braking 0.024 and coasting
	/// 0.00016, so the rates depend on frame rate.
	/// </summary>
	float speed_factor = 0.008f;
	float speed_tilt=5f;
	/// <summary>
	/// Z travel between spawner calls; it drops by 10 at generations 20, 30 and 40, going 70 → 60 →
	/// 50 → 40.
	/// </summary>
	float generate_dis =70;
	float timer;
	float ResetPoint;
	float bike_rot_damp_value = 3 ;

	float car_speed ;
	
	Transform child_trans ;
	bool shake_effect;
    float btn_threshold;

	float last_x ;
    float max_player_speed;
    float tilt_factor;
    /// <summary>
    /// At or above this speed, high-speed distance is counted and hitting an AI car becomes fatal.
    /// </summary>
    float combo_speed = 35; 

	int generation_no;
	
	bool is_left;
	bool is_right;
	
	bool bike_hit_animation;
	bool playing_dying_animation;
	float bike_collided_speed;
	GameObject collided_car;
	
	public GameObject animator;
	
	bool acc_pressed;
	bool break_pressed;
	
	public GUITexture acc_gui;
	public GUITexture break_gui;
	public GUITexture fire_btn;
	public GameObject rocket_prefab;
	public Transform rocket_pos;

	public GUITexture left_btn;
	public GUITexture right_btn;
	float left_turn_value;
	float right_turn_value;
	float left_threshold;
	float right_threshold;

	public GameObject explosion_prefab;
	public GameObject side_way_prefab;

    [HideInInspector] public float total_distance;
    [HideInInspector] public int close_calls;
    [HideInInspector] public float keep_above_hs;
    [HideInInspector] public float opposit_lane_dis;
    [HideInInspector] public int total_score;
    float temp_score;
    [HideInInspector] public int missiles_avail;
    [HideInInspector] public float missile_time;
    [HideInInspector] public bool flag_missile_fired;
    bool flag_missile_wait;

    [HideInInspector] public int show_close_calls;
    [HideInInspector] public float show_hs;
    [HideInInspector] public float show_op_lane_dis;

    float start_z;

    float default_tilt;
    bool flag_hs;
    float temp_hs_distance;
    float last_hs_pt;

    bool opposing_lane;
    bool flag_op_lane;
    float temp_op_lane;
    float last_op_lane;

    [HideInInspector] public bool brake_skidmarks;
    [HideInInspector] public bool left_skidmarks;
    [HideInInspector] public bool right_skidmarks;
    int car_using;

    float body_pitch;
	
	/// <summary>
	/// Car ids 0 and 1 share the slowest stats and faster cars raise both values; any other id
	/// leaves max_player_speed and tilt_factor at 0.
	/// </summary>
	void Awake () {
		// Static fields outlive a scene reload, so the rocket flag and time scale are reset here;
		// the missile cooldown only advances at timeScale 1.
		rocket.rocket_exist = false;
		Time.timeScale = 1f;
		child = childs[1];

        if (car_selection.car_selected == 0 || car_selection.car_selected == 1)
        {
            max_player_speed = 70f;
            tilt_factor = 0.1f;
        }
        else if (car_selection.car_selected == 2)
        {
            max_player_speed = 74f;
            tilt_factor = 0.12f;
        }
        else if (car_selection.car_selected == 3)
        {
            max_player_speed = 77f;
            tilt_factor = 0.14f;
        }
        else if (car_selection.car_selected == 4)
        {
            max_player_speed = 81f;
            tilt_factor = 0.15f;
        }
        else if (car_selection.car_selected == 5)
        {
            max_player_speed = 84f;
            tilt_factor = 0.158f;
        }
        else if (car_selection.car_selected == 6)
        {
            max_player_speed = 87f;
            tilt_factor = 0.161f;
        }
    }

    void Start () {
		
		AI_car_spawner = GameObject.FindGameObjectWithTag("car_AI_controller");
		last_z_pos = transform.position.z;
		
		// Below the floor of 10, so the first driving frame raises it to 10.
		player_speed = 3f;

		child_mesh =  child.GetComponent("MeshRenderer") as MeshRenderer;
		child_trans = child.GetComponent("Transform") as Transform;

        ResetPoint = WaitTime * 2;

        opposit_lane_dis = 0;
        close_calls = 0;
        total_distance = 0;
        keep_above_hs = 0;

        start_z = transform.position.z;

        // Only game mode 2 counts time spent in the opposing lane.
        if (main_menu.game_mode == 2)
        {
            opposing_lane = true;
        }
        else
        {
            opposing_lane = false;
        }

        missiles_avail = 500;
        gui_script = GameObject.FindGameObjectWithTag("game_gui").GetComponent<InGameGUI>();
        animator.animation["drive_loop"].speed = 0.45f;
    }

    /// <summary>
    /// Found by the "game_gui" tag in Start; Update calls it to end the game after the death
    /// animation.
    /// </summary>
    InGameGUI gui_script;

    /// <summary>
    /// Ends the slow-hit state after one second and re-enables the child, which the blink may have
    /// left hidden.
    /// </summary>
    IEnumerator reset_player ()
    {
        yield return new WaitForSeconds(1f);
        flag_collided = false;
        child.SetActive(true);
    }

	void Update ()
    {
        // Once a fatal crash starts, every later frame returns here. While "die" plays, speed
        // eases from 0 toward half the impact speed; when it ends, the game is ended once, the hit
        // car is disabled and speed is zeroed.
        if (bike_hit_animation)
        {
            if (playing_dying_animation)
            {
                player_speed = Mathf.Lerp(player_speed, bike_collided_speed, 0.05f);
                transform.Translate ( 0,0,player_speed * Time.deltaTime);
                
                if (!animator.animation.IsPlaying("die"))
                {
                    playing_dying_animation = false;
                    gui_script.call_game_end();
                    collided_car.SendMessage ("make_disable");
                    player_speed = 0;
                }
            }
			return;
		}	
		
		if (InGameGUI.is_paused == true)
        {
            return;
        }

		if (flag_missile_fired == true)
        {
			// At normal time scale with no rocket in flight, the cooldown gains deltaTime each
			// frame. A live rocket holds it at 0, so the 10 s count starts once the rocket is gone.
			if ((Time.timeScale == 1f) && (rocket.rocket_exist == false))
            {
				missile_time += Time.deltaTime;
			}
			
			// When the cooldown reaches 10 s it resets and firing is allowed again.
			if (missile_time>=10f)
            {
				missile_time = 0f;
				flag_missile_fired = false;
			}
			if (rocket.rocket_exist == true)
            {
				missile_time = 0f;
			}
		}

        // Distance from the start point, counted in hundreds of units.
        total_distance = transform.position.z - start_z;
        total_distance = total_distance / 100;


        // The first frame at or above combo speed only sets an anchor. Each later frame adds z
        // travel / 300 to the running total and to the current streak, and the streak is zeroed
        // when speed drops. Example: 0.6 units of travel in a frame adds 0.002.
        if (player_speed >= combo_speed)
        {
            if (flag_hs == false)
            {
                flag_hs = true;
                last_hs_pt = transform.position.z;
            }
            else
            {
                
                temp_hs_distance = transform.position.z - last_hs_pt;
                temp_hs_distance = temp_hs_distance / 300f;
                keep_above_hs += temp_hs_distance;
                last_hs_pt = transform.position.z;

                show_hs += temp_hs_distance;
            }
        }
        else
        {
            flag_hs = false;
            show_hs = 0;
        }

        // An x below 29 counts as the opposing lane, with the same anchor pattern: z travel / 100
        // goes to the total and to the current streak.
        if (opposing_lane == true)
        {
            if (transform.position.x < 29)
            {
                if (flag_op_lane == false)
                {
                    flag_op_lane = true;
                    last_op_lane = transform.position.z;
                }
                else
                {
                    temp_op_lane = transform.position.z - last_op_lane;
                    temp_op_lane = temp_op_lane / 100;
                    opposit_lane_dis += temp_op_lane;
                    last_op_lane = transform.position.z;

                    show_op_lane_dis += temp_op_lane;
                }
            }
            else
            {
                flag_op_lane = false;
                show_op_lane_dis = 0;
            }
        }
		
		// Tilt x is the base steering input. In control mode 2 it is zeroed and the left/right
		// buttons write it instead.
		Vector3 input_acc = ( Input.acceleration);

        if (InGameGUI.control_modes == 2)
        {
            input_acc.x = 0f;
            is_left = false;
            is_right = false;
        }

        // Input flags are rebuilt every frame from touches and then from keys.
        acc_pressed = false;
		break_pressed = false;
        brake_skidmarks = false;

        if (Input.touchCount > 0)
        {
            foreach(Touch touch in Input.touches)
            {
                if (acc_gui.HitTest(touch.position))
                {
                    acc_pressed = true;
                    // temp_score is never reset here, so each held-accelerator touch frame adds
                    // temp_score/500 (truncated) to total_score. Example: at temp_score 1200 a
                    // frame adds 2.
                    temp_score++;
                    total_score = total_score + (int)(temp_score / 500);
                }

                if (break_gui.HitTest (touch.position))
                {
                    break_pressed = true;
                    brake_skidmarks = true;
                }

                // Requiring TouchPhase.Began means holding the fire button does not fire again,
                // and flag_missile_fired blocks firing until the cooldown ends.
                if (fire_btn.HitTest(touch.position) && (touch.phase == TouchPhase.Began))
                {
                    if (missiles_avail > 0 && !flag_missile_fired)
                    {
                        flag_missile_fired = true;
                        Instantiate(rocket_prefab, rocket_pos.position, Quaternion.identity);
                        missiles_avail--;
                        Camera.main.SendMessage("play_missile_fire_sound");
                    }
                    else
                    {
                        Camera.main.SendMessage("play_missile_no_avail");
                    }
                }
                if (InGameGUI.control_modes == 2)
                {
                    // The turn value eases toward ±0.3 with a fraction that grows by 0.008 each
                    // frame, so steering ramps in and reaches its target after about 125 frames. A
                    // touch on the left button skips the right-button test.
                    if (left_btn.HitTest(touch.position))
                    {

                        is_left = true;
                        left_turn_value = Mathf.Lerp(left_turn_value, -0.3f, left_threshold);
                        input_acc.x = left_turn_value;
                        left_threshold += 0.008f;
                    }
                    else if(right_btn.HitTest(touch.position))
                    {
                        is_right = true;
                        right_turn_value = Mathf.Lerp(right_turn_value, 0.3f, right_threshold);
                        input_acc.x = right_turn_value;
                        right_threshold += 0.008f;

                    }
                }
            }
        }

        // Releasing a turn button restarts its ramp from zero.
        if (is_left == false)
        {
            left_threshold = 0;
            left_turn_value = 0;
        }
        if (is_right == false)
        {
            right_threshold = 0;
            right_turn_value = 0;
        }

        // The driving branch runs only while below top speed and not in a slow-hit state;
        // otherwise the else branch below runs.
        if (player_speed < max_player_speed && flag_collided == false)
        {
			if (Input.GetKey (KeyCode.UpArrow))
			{
				acc_pressed = true;
			}
			
			if (Input.GetKey (KeyCode.DownArrow))
			{
				break_pressed = true;
			}
			
			if (Input.GetKey (KeyCode.LeftArrow))
            {
				// Arrow keys ease the input toward ±0.5 with a fraction that grows by 0.01 per
				// frame, reaching full steer after about 100 frames held.
				input_acc.x = Mathf.Lerp(input_acc.x, -0.5f, btn_threshold);
				btn_threshold += 0.01f;
			}
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                input_acc.x = Mathf.Lerp(input_acc.x, 0.5f, btn_threshold);
                btn_threshold += 0.01f;
            }
            else
            {
                btn_threshold = 0;
            }

            if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow))
            {
                btn_threshold = 0;
            }

            // Space fires when the key is released rather than when it is pressed.
            if (Input.GetKeyUp(KeyCode.Space))
            {
                if (missiles_avail > 0 && !flag_missile_fired)
                {
                    flag_missile_fired = true;
                    Instantiate(rocket_prefab, rocket_pos.position, Quaternion.identity);
                    missiles_avail--;
                    Camera.main.SendMessage("play_missile_fire_sound");
                }
                else
                {
                    Camera.main.SendMessage("play_missile_no_avail");
                }
            }

            // Clearing here drops any skid set by a touch above, so braking skids appear only when
            // braking above speed 22.
            brake_skidmarks = false;
            if (acc_pressed == true)
            {
                // Example: at speed 50 with a top speed of 70, one frame adds 20 × 0.00267 ≈
                // 0.053. The body also pitches toward -3 degrees.
                player_speed = Mathf.Lerp (player_speed,max_player_speed, speed_factor / 3f);
                body_pitch = Mathf.Lerp(body_pitch, -3, 0.03f);
                child_trans.eulerAngles = new Vector3(body_pitch, child_trans.eulerAngles.y, child_trans.eulerAngles.z);

            }
			
			if (break_pressed == true)
            {
                if (player_speed > 22)
                {
                    brake_skidmarks = true;
                }
                // Braking eases toward 7. Example: from 40 a frame gives 40 + (7 − 40) × 0.024 ≈
                // 39.21. The body also pitches toward +3.
                player_speed = Mathf.Lerp (player_speed,7, speed_factor * 3f);
                body_pitch = Mathf.Lerp(body_pitch, 3, 0.08f);
                child_trans.eulerAngles = new Vector3(body_pitch, child_trans.eulerAngles.y, child_trans.eulerAngles.z);
            }

            if (acc_pressed == false  && break_pressed == false)
            {
                // With no pedal pressed, speed drifts toward 7 very slowly and the pitch returns
                // to 0.
                player_speed = Mathf.Lerp(player_speed, 7, speed_factor / 50f);
                body_pitch = Mathf.Lerp(body_pitch, 0, 0.08f);
                child_trans.eulerAngles = new Vector3(body_pitch, child_trans.eulerAngles.y, child_trans.eulerAngles.z);

            }
			
			if (player_speed <10f)
            {
				player_speed = 10f;
			}
		}
		else
        {
			// Reached after a slow hit or at or above top speed. Rotations are zeroed, the child
			// blinks, and speed eases 6% per frame toward 0. The early return skips forward
			// movement and steering.
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
			child_trans.eulerAngles = new Vector3(0f, 0f, 0f);
			
			timer += Time.deltaTime;
			if (timer < WaitTime)
            {
				child.SetActive( false );
			}
			if (timer > WaitTime)
            {

                child.SetActive(true);
			}
			if (timer > ResetPoint)
            {
				timer = 0;
			}
			player_speed = Mathf.Lerp (player_speed,0,0.06f);
			
			return;

		}
		
		transform.Translate ( 0,0,player_speed * Time.deltaTime);

        // Lateral gain grows with speed only while there is steering input. Example: speed 50 with
        // tilt_factor 0.1 gives 5.2.
        if ((input_acc.x > 0.01) || (input_acc.x < -0.01))
        {
            speed_tilt = player_speed * tilt_factor + 0.2f;
        }
        else
        {
            speed_tilt = 0;
        }
        // The smoothed input last_x is used before it is updated below, so steering lags the input
        // by a frame. Example: last_x 0.2 and gain 5.2 aim 1.04 units sideways, and Lerp at 4 ×
        // 0.02 moves about 0.083 this frame.
        target_pos_x = transform.position.x + last_x * speed_tilt;
		target_pos_x = Mathf.Lerp (transform.position.x , target_pos_x , 4f * Time.deltaTime );
		
		last_x = Mathf.Lerp (last_x , input_acc.x , 0.24f );
		
		transform.position = new Vector3 ( target_pos_x , transform.position.y , transform.position.z );
		
		float temp_current_z = child.transform.eulerAngles.z;
		float temp_target_z;
		
		// Body roll targets -(input × speed × 1.5) beyond a ±0.075 dead zone, so 0.2 at speed 50
		// rolls -15 degrees. Yaw follows input × 10.
		if ((input_acc.x > 0.075f) || (input_acc.x < -0.075f))
        {
			temp_target_z = -(input_acc.x * player_speed * 1.5f) ;
		}
		else
		{
			temp_target_z =0;	
		}
		
		temp_current_z = Mathf.LerpAngle (temp_current_z , temp_target_z , bike_rot_damp_value* Time.deltaTime);
		
		child.transform.eulerAngles = new Vector3(child_trans.eulerAngles.x, (input_acc.x * 10f), temp_current_z);
		
		// x is clamped between 23.14 and 36.9. Only the first frame at an edge plays the sound and
		// spawns the side prefab; shake_effect blocks repeats until the vehicle is back inside.
		if (transform.position.x > 36.9f)
        {
			transform.position = new Vector3 (36.9f, transform.position.y, transform.position.z);
			
			if (shake_effect == false)
            {
				shake_effect = true;
				Camera.main.SendMessage("play_accident_sound");
                GameObject side_way = (GameObject)Instantiate(side_way_prefab, new Vector3(37.5f, transform.position.y, transform.position.z), Quaternion.identity);
                side_way.transform.eulerAngles = new Vector3(0,0,90f);
			}
			
		}
		else if (transform.position.x < 23.14f)
        {
			transform.position = new Vector3 (23.14f, transform.position.y, transform.position.z);
			
			if (shake_effect == false)
            {
				shake_effect = true;
				Camera.main.SendMessage("play_accident_sound");
                GameObject side_way = (GameObject)Instantiate(side_way_prefab, new Vector3(22.1f, transform.position.y, transform.position.z), Quaternion.identity);
                side_way.transform.eulerAngles = new Vector3(0,0,270f);
            }
		}
		else
        {
			shake_effect = false;	
		}
		
		current_z_dis = transform.position.z - last_z_pos;
		
		// Each time z travel since the last call passes generate_dis, the spawner is asked for
		// cars and the anchor moves to the current z.
		if (current_z_dis > generate_dis)
        {
			AI_car_spawner.SendMessage("make_cars");
			last_z_pos = transform.position.z ;
			generation_no++;
			
			if (generation_no == 40)
            {
				generate_dis -=10;
			}
			else if (generation_no == 30)
            {
				generate_dis -=10f;
			}
			else if (generation_no == 20)
            {
				generate_dis -=10f;
			}
		}
		
	}

	/// <summary>
	/// Only AI cars count, and only when no fatal crash is already running.
	/// </summary>
	void OnCollisionEnter (Collision col)
    {
		
		if (col.collider.CompareTag ("AI_car") && !bike_hit_animation)
        {
			if (player_speed < combo_speed)
			{
				col.collider.gameObject.SendMessage("give_me_path");
				flag_collided = true;
                // A slow hit sets speed to 12 and flag_collided, so Update runs the blink branch,
                // which eases speed down until reset_player clears the flag.
                player_speed = 12f;
				
				Camera.main.SendMessage("play_horn_sound");
				StartCoroutine (reset_player());
			}
			else
			{
                animator.animation.CrossFade("die", 0.01f);
                // Speed is zeroed, then the dying branch in Update eases it back up toward half
                // the impact speed while "die" plays.
                bike_collided_speed = player_speed / 2;
				player_speed = 0;
                bike_hit_animation = true;
                playing_dying_animation = true;
                Camera.main.SendMessage("play_crash_sound");
                Instantiate (explosion_prefab, transform.position,Quaternion.identity);
                col.collider.gameObject.SendMessage("give_me_path");
                collided_car = col.collider.gameObject;
			}
		}
	}

}
