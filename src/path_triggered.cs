/*
 * When the Player enters this trigger, sends make_next_path to the object tagged path_manage with
 * my_trigger_no, so repeat calls can be filtered.
 */
using UnityEngine;

public class path_triggered : MonoBehaviour 
{
	public int my_trigger_no;
	GameObject path_manager;
	
	void Start()
	{
		path_manager=GameObject.FindGameObjectWithTag("path_manage");
	}
	
	
	public void OnTriggerEnter (Collider other)
	{	
		if(other.CompareTag("Player"))
		{
			path_manager.SendMessage("make_next_path",my_trigger_no);
		}
 	}
}
