/*
 * Keeps the screen from sleeping and caches the transform of the object tagged Player.
 */
using UnityEngine;

public class camera_follow : MonoBehaviour 
{
	Transform target;
	
	void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		target=GameObject.FindGameObjectWithTag("Player").transform;
	}
	void Update()
	{
			if(target==null){return;}
	}
	
}
