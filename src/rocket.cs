/*
 * Moves a fired rocket toward a point 150 units ahead of the player's position at spawn, at 150
 * units per second. It is destroyed on arrival, after 1.5 s, or when it hits an AI car. The static
 * rocket_exist flag tells player_controls whether a rocket is in flight.
 */
using UnityEngine;
using System.Collections;

public class rocket : MonoBehaviour {

	/// <summary>
	/// Shared by all rockets and cleared on every exit path, so the player's missile cooldown holds
	/// while it is true.
	/// </summary>
	public static bool rocket_exist;
	Transform player_trans;
	Vector3 target;
	bool time_up;
	
	void Awake()
    {
		player_trans = GameObject.FindGameObjectWithTag("Player").transform;
		// The target is fixed at spawn, so the rocket does not follow the player's later moves.
		target = new Vector3(player_trans.position.x, player_trans.position.y, player_trans.position.z + 150f);
	}
	
	void Start ()
    {
		rocket_exist = true;
		transform.eulerAngles=new Vector3(90,0,0);
		StartCoroutine ( count_time());
	}
	
	void Update ()
    {
		transform.position = Vector3.MoveTowards(transform.position, target, 150f * Time.deltaTime);
		if (transform.position == target)
        {
			rocket_exist = false;
			Destroy (gameObject);
		}
		if (time_up)
        {
			rocket_exist = false;
			Destroy (gameObject);
		}
	}
	
	void OnTriggerEnter (Collider other)
    {
		// A hit counts a destroyed car and passes the car's position to its "try_animations"
		// handler.
		if (other.CompareTag("AI_car"))
        {
            InGameGUI.car_destroyed++;
            rocket_exist = false;
			other.gameObject.SendMessage("try_animations", other.gameObject.transform.position);
			Camera.main.SendMessage("play_explosion_sound");
			Destroy (gameObject);
		}
	}
	
	IEnumerator count_time ()
    {
		yield return new WaitForSeconds (1.5f);
		time_up = true;
	}
}
