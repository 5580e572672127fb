/*
 * Caches the player's player_controls component and its own transform at start.
 */
using UnityEngine;

public class rain_effect : MonoBehaviour 
{
	player_controls player_script;
	Transform mine_trans;
	float temp;
	
	void Start () 
	{
		GameObject player=GameObject.FindGameObjectWithTag("Player");
		player_script=player.GetComponent<player_controls>();
		mine_trans=transform;
	}
	
	
	void Update () 
	{
		
	}
}
