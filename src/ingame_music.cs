/*
 * Plays the attached audio source at start, muted when GameManager.isMusicMute is set.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ingame_music : MonoBehaviour 
{

	public AudioClip clip1;
	public AudioClip clip2;
	
	void Start () 
	{
		audio.mute=GameManager.isMusicMute;
		audio.Play();		
	}
}
