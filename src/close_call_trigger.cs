/*
 * Scores near misses. When an AI car enters this trigger while the player drives at 35 or more, it
 * spawns a floating score text and adds to the player's total, building a combo that lasts until
 * speed falls to 35 or below. score and flag_combo are static, so all instances share one combo,
 * and Start resets it. An instance with skid_handler set also shows the skidmarks and plays the
 * brake sound while the player brakes.
 */
using UnityEngine;

public class close_call_trigger : MonoBehaviour {
	
	public static int score;
	public static bool flag_combo = false;
	public int max_score_threhold;
	
	float speed_threhold = 35;
	public bool skid_handler;
	public GameObject left_skidmark;
	public GameObject right_skidmark;
	player_controls player_script;
	int temp_close_calls;
	public Transform instantiate_pt;
	public GameObject text_prefab;
	bool skidmarks_shown;
	
	void Start () {
		player_script = GameObject.FindGameObjectWithTag("Player").GetComponent("player_controls") as player_controls;
		flag_combo  = false;
		score = 0;
		// Starting as true makes the first frame without braking hide the skidmarks.
		skidmarks_shown = true;
	}
	void Update() {
		if (flag_combo && player_script.player_speed <= speed_threhold) {
			flag_combo = false;
			player_script.show_close_calls = 0;
		}
		
		if (skid_handler) {
			if (player_script.brake_skidmarks) {
				if (!skidmarks_shown) {
					left_skidmark.SetActive(true);
					right_skidmark.SetActive(true);
					skidmarks_shown = true;
					Camera.main.SendMessage("play_brake_sound");
				}
			} else {
				if (skidmarks_shown) {
					skidmarks_shown = false;
					left_skidmark.SetActive(false);
					right_skidmark.SetActive(false);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.CompareTag("AI_car") && player_script.player_speed >= speed_threhold) {
			GameObject score_text = Instantiate(text_prefab,instantiate_pt.position,Quaternion.identity) as GameObject;
			TextMesh score_text_mesh = score_text.GetComponent("TextMesh") as TextMesh;
			if (!flag_combo) {
				flag_combo = true;
				score =100;
				player_script.close_calls++;
				temp_close_calls = 1;
				player_script.show_close_calls = temp_close_calls;
			} else if (score < max_score_threhold) {
				score+=100;
				player_script.close_calls++;
				temp_close_calls++;
				player_script.show_close_calls = temp_close_calls;
			}
			player_script.total_score += score;
			score_text_mesh.text = "+"+score.ToString();
			score_text.transform.parent = this.gameObject.transform;
			Camera.main.SendMessage("play_close_call_sound");
		}
	}
}
