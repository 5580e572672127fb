/*
 * Spins its object about the y axis by speed degrees per second.
 */
using UnityEngine;

public class rotate_mainMenu : MonoBehaviour 
{

	public float speed=30;
	void Start () 
	{
		
	}
	
	
	void Update()
	{
		
		transform.Rotate(0,speed*Time.deltaTime,0);		
		

	}

}
