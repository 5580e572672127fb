/*
 * One second after being started, spawns one to three pooled cars 80 to 90 units ahead of the
 * player. It places them in consecutive lanes from a random lane, without turning them.
 */
using UnityEngine;
using System.Collections;

public class enemy_spawner_reverse : MonoBehaviour {

	public GameObject[] enemies;
	car_AI[] enemy_car_script;
	Transform player;
	
	int rand_gen_enemies;
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		enemy_car_script = new car_AI[enemies.Length];
		int i = 0;
		foreach (GameObject enemy in enemies) {
			enemy_car_script[i] = enemies[i].GetComponent<car_AI>();
			i++;
		}
	}

	public IEnumerator make_cars() {
		
		
		yield return new WaitForSeconds(1); 
		
		rand_gen_enemies = Random.Range(1,4);
		int i = 1;
		int rand_lane = Random.Range(0,4);
		while (i<=rand_gen_enemies) {
			int rand = Random.Range(0,enemies.Length);
			
			// Cars that are already active are skipped, so the wave can be smaller.
			if (!enemy_car_script[rand].is_active) {
				enemies[rand].transform.position = new Vector3(rand_lane*3.75f + 24.5f,0.9f,player.position.z+ Random.Range(80f,90f));

				enemy_car_script[rand].make_enable(rand_lane);
			}
			rand_lane++;
			rand_lane %= 4;
			i++;
		}
	}
}
