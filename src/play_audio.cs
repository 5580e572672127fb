/*
 * Plays one-shot sound effects at fixed volumes on this object's audio source, muted when
 * GameManager.isSoundMute is set. It also spawns explosions and afterwards eases Time.timeScale
 * back to 1.
 */
using UnityEngine;
using System.Collections;

public class play_audio : MonoBehaviour 
{
	public Transform explosion_pos;
	public GameObject destroy_explosion;
	public AudioClip brake_sound;
	public AudioClip horn_sound;		
	public AudioClip crash_sound;
	public AudioClip accident_sound;
	public AudioClip close_call_sound;
	public AudioClip missile_fire;
	public AudioClip missile_no_avail;
	public AudioClip car_explosion;
	public AudioClip gear_up;
	public AudioClip gear_down;
	
	
	Transform player;
	
	bool restoring_time_scale;
	
	public float speed_frames=0.5f;
	
	
	void Start ()			
	{
			player=GameObject.FindGameObjectWithTag("Player").transform; 
			audio.mute=GameManager.isSoundMute;
	}
	
	void Update () 
	{
		
		
		// The step uses scaled deltaTime, so the restore runs slower while time is slowed. For
		// example, at a scale of 0.5 it gains about 0.25 per real second.
		if(restoring_time_scale)
		{
			Time.timeScale=Mathf.MoveTowards(Time.timeScale,1,0.5f*Time.deltaTime);			
			// MoveTowards lands exactly on 1, so the equality check ends the restore.
			if(Time.timeScale==1)
			{
				restoring_time_scale=false;
			}
		}		
	}
	
	
	public void play_brake_sound()
	{
		audio.PlayOneShot(brake_sound,1.0f);
	}
	
	public void play_horn_sound()
	{
		audio.PlayOneShot(horn_sound,1.0f);
	}
	
	
		
	public void play_crash_sound()
	{
		audio.PlayOneShot(crash_sound,1.0f);
	}
	
	public void play_accident_sound()
	{
		audio.PlayOneShot(accident_sound);
	}
	
	
	public void play_close_call_sound()
	{
		audio.PlayOneShot(close_call_sound,0.3f);
	}
	
	
	public void play_missile_fire_sound()
	{
		audio.PlayOneShot(missile_fire,0.6f);
	}
	
	public void play_missile_no_avail()
	{
		audio.PlayOneShot(missile_no_avail,0.6f);
	}
	
	public void play_explosion_sound()
	{
		audio.PlayOneShot(car_explosion,1.0f);
	}
	
	public void play_gear_up()
	{
		audio.PlayOneShot(gear_up,0.2f);
	}
	
	public void play_gear_down()
	{
		audio.PlayOneShot(gear_down,0.5f);
	}
	
	
	/// <summary>
	/// Spawns destroy_explosion at the given point and starts the time-scale restore.
	/// </summary>
	public void make_explosion(Vector3 car_pos)
	{
		Instantiate(destroy_explosion,car_pos,Quaternion.identity);
		restoring_time_scale=true;
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the 0.2 second delay stretches while time is slowed.
	/// </summary>
	IEnumerator make_normal()
	{
		yield return new WaitForSeconds(0.2f);
		restoring_time_scale=true;
	}
	
	
	
}
