/*
 * Shapes an engine sound from the player's speed. player_speed is doubled and split into four
 * gears at 40, 80 and 100. Each frame the pitch eases toward the current gear's target.
 */
using UnityEngine;

public class sound_controller : MonoBehaviour 
{
	GameObject player;
	player_controls player_script;
	float speed;
	AudioSource audio_player;
	float pitch_threshold;	
	int counter;
	int current_gear=1;
	
	
	void Start ()
	{
		player=GameObject.FindGameObjectWithTag("Player");		
		player_script=player.GetComponent<player_controls>();
		audio_player=gameObject.GetComponent("AudioSource") as AudioSource;
		audio_player.mute=GameManager.isSoundMute;
	}
	

	void Update ()
	{
		// For example, a player_speed of 35 gives 70, which is gear 2 with a target pitch of 1.1.
		speed=player_script.player_speed*2;
		if(speed<40)
		{
			pitch_threshold=0.9f;
			// On a gear change the pitch resets to a fixed start and the gear-down sound plays
			// when the new gear is lower, else gear-up. Camera.main must have both receivers.
			if(current_gear!=1)
			{
				current_gear=1;
				audio_player.pitch=0.4f;
				audio_player.volume=0.1f;
				Camera.main.SendMessage("play_gear_down");
			}
			// Lerp with a fixed factor closes 4% of the gap each frame, so the rate depends on
			// frame rate. From 0.4 toward 0.9, the first frame gives 0.42.
			audio_player.pitch=Mathf.Lerp(audio_player.pitch,pitch_threshold,0.04f);
			
			
		}else if(speed<80)
		{
			pitch_threshold=1.1f;
			if(current_gear!=2)
			{
				Camera.main.SendMessage(current_gear>2?"play_gear_down":"play_gear_up");
				current_gear=2;
				audio_player.pitch=0.6f;
				audio_player.volume=0.2f;
			}
			audio_player.pitch=Mathf.Lerp(audio_player.pitch,pitch_threshold,0.03f);
			
			
		}else if(speed<100)
		{
			pitch_threshold=1.2f;
			// Gears 3 and 4 leave the volume as the last gear change set it.
			if(current_gear!=3)
			{
				Camera.main.SendMessage(current_gear>3?"play_gear_down":"play_gear_up");
				current_gear=3;	
				audio_player.pitch=0.75f;
			}
			audio_player.pitch=Mathf.Lerp(audio_player.pitch,pitch_threshold,0.03f);
			
		}
		else
		{
			pitch_threshold=1.4f;
			// Gear 4 is the highest gear, so entering it always plays the gear-up sound.
			if(current_gear!=4)
			{
				current_gear=4;			
				audio_player.pitch=1.0f;
				Camera.main.SendMessage("play_gear_up");
			}
			audio_player.pitch=Mathf.Lerp(audio_player.pitch,pitch_threshold,0.02f);
		}
	}
}
