/*
 * Enables the reverse spawner component when the game mode is 2.
 */
using UnityEngine;

public class traffic_flow_starter : MonoBehaviour {

	public enemy_spawner_reverse com1;
	public enemy_spawner_controller com2;

	void OnEnable() {
		if (main_menu.game_mode == 2) {
			com1.enabled = true;
		} 
	}
	
	void Start () {
	
	}
	

}
