/*
 * Spawns one wave of pooled traffic cars 120 to 140 units ahead of the player, in consecutive
 * lanes from a random start. The wave grows as path_manager's for_bridge rises. In game mode 2,
 * cars in lanes 0 and 1 are turned around.
 */
using UnityEngine;
using System.Collections;

public class enemy_spawner_controller : MonoBehaviour {
	public GameObject[] enemies;
	car_AI[] enemy_car_script;
	Transform player;
	int max_cars = 2;
	int min_cars = 1;
	int rand_gen_enemies;
	bool flag_two_way;
	path_manager manager;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		enemy_car_script = new car_AI[enemies.Length];
		manager =  GameObject.FindGameObjectWithTag("path_manage").GetComponent<path_manager>();
		int i = 0;
		foreach (GameObject enemy in enemies) {
			enemy_car_script[i] = enemies[i].GetComponent<car_AI>();
			i++;
		}
		
		if (main_menu.game_mode == 2) {
			flag_two_way =true;
		}
	}

	public IEnumerator make_cars() {
		yield return null;
		if (player != null) {
			// Random.Range on ints excludes the maximum. Values 1 and 2 give one car, 1 and 3 give
			// one or two, and 2 and 3 give two.
			rand_gen_enemies = Random.Range(min_cars,max_cars);
			int i = 1;
			int rand_lane = Random.Range(0,4);
			while (i<=rand_gen_enemies) {
				int rand = Random.Range(0,enemies.Length);
				
				// A random pick that is already active is skipped, not retried, so a wave may
				// place fewer cars.
				if (!enemy_car_script[rand].is_active) {
					enemies[rand].transform.position = new Vector3(rand_lane*3.75f + 24.5f,0.48f,player.position.z+ Random.Range(120f,140f));
					if (flag_two_way && rand_lane < 2) {
						enemies[rand].transform.eulerAngles = new Vector3 (0,180,0);
						enemy_car_script[rand].y_angle = 180;
					} else {
						enemy_car_script[rand].y_angle = 0;
					}
					enemy_car_script[rand].make_enable(rand_lane);
				}
				rand_lane++;
				rand_lane %= 4;
				i++;
			}
			if (manager.for_bridge > 28) {
				max_cars = 3;
				min_cars =2;
			} else if (manager.for_bridge > 14) {
				max_cars =3;
			}
		}
	}
}
