/*
 * Drives one pooled traffic car along the z axis. make_enable gives it a lane and a random speed,
 * and Update moves it, slows it behind a car seen on layer 9, and now and then calls
 * check_lane_change to slide it into a free neighbouring lane. make_disable puts it back at its
 * editor position and clears its state, so a spawner can reuse it. give_me_path starts a
 * sideways-pushed, blinking crash phase. try_animations slows time and has the next Update remove
 * the car and send the main camera an explosion message.
 */
using UnityEngine;

public class car_AI : MonoBehaviour {
	
	public bool cant_change_lane;
	[HideInInspector]
	public bool is_active;
	Transform player;
	float disable_distance = 30; // Distance where car is removed from scene and parameters are reset
	
	// Variables for car movement
	float distance;
	float speed;
	float last_speed;
	
	// Variables for changing lane
	int mine_lane_no;
	int counter;
	/// <summary>
	/// Every raycast in this class sees only colliders on layer 9.
	/// </summary>
	int layerMask = (1<<9);
	bool flag_changing_lane;
	float change_lane_pos_x;
	int joy_counter;
	/// <summary>
	/// Set in game mode 2; it blocks both random lane change rolls in Update.
	/// </summary>
	bool change_restricted;
	
	Vector3 intial_pos; // Initial Position as set in the Editor
	
	// Eplosion variables
	bool collided;
	BoxCollider collider;
	float WaitTime = 0.2f;
	bool flag_changing_left;
	GameObject child;
	MeshRenderer child_mesh;
	float timer;
	/// <summary>
	/// Set in Start to twice WaitTime, 0.4 s, which is the length of one blink cycle.
	/// </summary>
	float ResetPoint;
	[HideInInspector]
	public float y_angle;
	Vector3 target;
	public Transform cam_explosion_pos;
	bool flag_destroy_animation;
	
	void Start () {
		
		player = GameObject.FindGameObjectWithTag("Player").transform;
		is_active= false;
		
		if (main_menu.game_mode == 2) {
			change_restricted = true;
		}
		intial_pos = this.gameObject.transform.position;
		collider= this.gameObject.GetComponent<BoxCollider> ();
		child = this.gameObject.transform.GetChild (0).gameObject;
		child_mesh = child.GetComponent ("MeshRenderer") as MeshRenderer;
		ResetPoint = WaitTime*2;
	}
	void Update () {
		if (!is_active) {
			return;
		}
		this.transform.Translate (0, 0, speed*Time.deltaTime);
		
		
		if (player == null) {
			return;
		}
		distance = player.position.z - this.transform.position.z;
		
		// A positive distance means the player is ahead. The car is removed once the player is 30
		// units past it, or once the car is more than 150 units ahead of the player.
		if (distance > disable_distance ) {
			make_disable ();
		} else if (distance < -150) {
			make_disable();
		} 
		// Checked before the time scale test below, because try_animations drops timeScale to 0.4
		// and the removal must still happen.
		if (flag_destroy_animation) {
			make_disable();
			Camera.main.SendMessage("make_explosion",target);
			return;
		}
		
		if (Time.timeScale < 1) {
			return;	
		}
		// Blinks during the crash phase. With WaitTime 0.2 the mesh is hidden for the first 0.2 s
		// and shown until 0.4 s, then the timer restarts.
		if (collided) {
			timer+=Time.deltaTime;
			if (timer < WaitTime) {
				child_mesh.enabled = false;
			}
			if (timer > WaitTime ) {
				child_mesh.enabled = true;
			}
			if (timer > ResetPoint) {
				timer = 0;	
			}
			speed = Mathf.Lerp (speed, 0.2f, 0.04f);
			// Below speed 3, physics stops moving the body. The car is removed once the player is
			// 10 units past it.
			if (speed < 3 ) {
				rigidbody.isKinematic = true;
			}
			if (distance > 10 ) {
				make_disable();	
			}
		} else {
			if (flag_changing_lane) {
				speed = Mathf.Lerp (speed, 15, 0.15f);
				// MoveTowards lands exactly on the target, so this equality ends the change. At
				// 0.03 per frame, a 3.75 lane shift takes 125 frames.
				if (this.transform.position.x != change_lane_pos_x) {
					if (flag_changing_left) {
						child.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.y, -3, 0.1f);	
					} else {
						child.transform.eulerAngles = new Vector3 (this.transform.eulerAngles.y, 3, 0.1f);	
					}
					this.transform.position = new Vector3 (Mathf.MoveTowards (this.transform.position.x, change_lane_pos_x, 0.03f), this.transform.position.y, this.transform.position.z);
				} else {
					flag_changing_lane = false;
					child.transform.eulerAngles = new Vector3 (0, 0, 0);	
				}
				
			} else {
				RaycastHit hit;
				// A car within 15 units ahead slows this one toward 3. After 30 blocked frames the
				// counter drops to -20, so a roll comes every 50 frames, each with a 1 in 9 chance
				// to try a lane change.
				if (Physics.Raycast(this.transform.position,this.transform.TransformDirection(Vector3.forward),out hit,15,layerMask)) {
					speed = Mathf.Lerp (speed, 3, 0.15f);
					counter++;
					if (counter >= 30 && !change_restricted) {
						counter = -20;
						int change = Random.Range(1,10);
						if (change == 5 && !cant_change_lane) {
							check_lane_change();	
						}
					}
				} else {
					// On open road a roll comes every 140 frames with a 1 in 59 chance, and speed
					// recovers toward the spawn speed.
					joy_counter++;
					if (joy_counter >= 100 && !change_restricted) {
						int change = Random.Range(1,60);
						joy_counter = -40;
						if (change == 30 && !cant_change_lane) {
							check_lane_change();	
						}
					}
					speed = Mathf.Lerp (speed, last_speed, 0.15f	);
				}
			}
		}
	}
	
	/// <summary>
	/// The lane passed in must match the x the spawner placed the car at, since check_lane_change
	/// works out the neighbouring lane from it.
	/// </summary>
	public void make_enable(int lane) {
		rigidbody.isKinematic = false;
		is_active = true;
		speed =  Random.Range(5f,22f);
		last_speed = speed;
		mine_lane_no = lane;
	}
	
	public void make_disable() {
		is_active = false;
		rigidbody.isKinematic = true;
		this.transform.eulerAngles = new Vector3 (0, 0, 0);	
		this.transform.position  = intial_pos;
		child_mesh.enabled = true;
		collider.enabled = true;
		collided = false;
		child.transform.eulerAngles = new Vector3 (0, 0, 0);	
		flag_destroy_animation = false;
	}
	
	/// <summary>
	/// Lanes 0 and 1 move right and lanes 2 and 3 move left, to x = lane*3.75 + 24.5; for example,
	/// lane 1 to lane 2 goes from 28.25 to 32. The move starts only if nothing is within 6.5 units
	/// to the side, 30 units ahead or 20 units behind in the target lane.
	/// </summary>
	public void check_lane_change(){
		
		RaycastHit hit;
		if (mine_lane_no == 0 || mine_lane_no == 1) {
			// If car is at left lane start for right change to occur
			
			// Check for clearance to change lane
			// Detect Front and back cars in the required lane
			
			if (!Physics.Raycast(this.transform.position,this.transform.TransformDirection(Vector3.right),out hit,6.5f,layerMask)){

			
			if (Physics.Raycast(new Vector3((mine_lane_no +1)*3.75f + 24.5f , this.transform.position.y, this.transform.position.z),
				                this.transform.TransformDirection(Vector3.forward),out hit,30,layerMask)) {
				} else {

					if (!Physics.Raycast(new Vector3((mine_lane_no +1)*3.75f + 24.5f , this.transform.position.y, this.transform.position.z),
					                this.transform.TransformDirection(Vector3.back),out hit,20,layerMask)) {
						flag_changing_lane = true;
						mine_lane_no++;
						change_lane_pos_x = mine_lane_no*3.75f + 24.5f;
						flag_changing_left = false;
						
				}
				}
				}
		} else {
			if (!Physics.Raycast(this.transform.position,this.transform.TransformDirection(Vector3.left),out hit,6.5f,layerMask)){

			
			if (Physics.Raycast(new Vector3((mine_lane_no -1)*3.75f + 24.5f , this.transform.position.y, this.transform.position.z),
				                this.transform.TransformDirection(Vector3.forward),out hit,30,layerMask)) {
				} else {
					
					if (!Physics.Raycast(new Vector3((mine_lane_no -1)*3.75f + 24.5f , this.transform.position.y, this.transform.position.z),
					                this.transform.TransformDirection(Vector3.back),out hit,20,layerMask)) {
						
						flag_changing_lane = true;
						mine_lane_no--;
						change_lane_pos_x = mine_lane_no*3.75f + 24.5f;
						flag_changing_left = true;
						
				}
				}
					}
				
		}
	}
	
	/// <summary>
	/// Pushes the car randomly left or right and disables its collider. The collided branch of
	/// Update then slows it, blinks it and later removes it.
	/// </summary>
	public void give_me_path() {
		int side = Random.Range(0,2);
		if (side == 0) {
			rigidbody.AddForce(Vector3.right*3);
		} else {
			rigidbody.AddForce(Vector3.left*3);			
		}
		collider.enabled = false;
		collided = true;
	}
	
	void OnCollisionEnter(Collision col) {
		if (col.collider.CompareTag("AI_car")) {
			make_disable();
		}
	}
	
	/// <summary>
	/// This only flags the removal; the next active Update removes the car and sends make_explosion
	/// with temp. timeScale is not restored here.
	/// </summary>
	public void try_animations(Vector3 temp) {
		flag_destroy_animation = true;
		target = temp;
		collider.enabled = false;

		Time.timeScale = 0.4f;
	}
}
