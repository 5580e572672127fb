/*
 * Removes its own game object 1.5 seconds after it starts.
 */
using UnityEngine;

public class auto_destroy : MonoBehaviour 
{
	
			
	void Start () 
	{
		
		Destroy(gameObject,1.5f);
				
	}

}
