/*
 * Recycles a ring of road pieces. A make_next_path call sets a flag, and the next Update moves the
 * piece after the current one to x 30 at the z of next_path[current], wrapping to 0 after the last
 * piece. The counters also switch the main camera between day and night and show the bridge.
 */
using UnityEngine;

public class path_manager : MonoBehaviour {

	public GameObject[] paths;
	public Transform[] next_path;
	public GameObject bridge;
	int path_selected;
	
	bool flag_working=false;
	[HideInInspector]
	public int block_used=0;
	[HideInInspector]
	public int for_bridge=0;
	
	int register=-1;
	
	bool is_day=true;

	void Start () 
	{
		for_bridge=1;
		is_day=true;
	}
		
	void Update () 
	{
		
		if(!flag_working)
		{
			return;
		}
		
		if(flag_working)
		{			
			int next_piece=path_selected+1;
			if(path_selected>=(paths.Length)-1)
			{
				next_piece=0;				
			}
			
			paths[next_piece].transform.position=new Vector3(30,0,next_path[path_selected].position.z);
			path_selected=next_piece;
			flag_working=false;
			
			// With block_used at 10, night starts and the count drops to -12. Eleven calls later
			// it reaches -1 and day returns, and the cycle repeats.
			if(block_used==-1)
			{
				is_day=true;
				Camera.main.SendMessage("day");
			}else if(block_used>=10)
			{
				is_day=false;
				block_used=-12;
				
				Camera.main.SendMessage("night");
			}
			
		}
	}
	
	void make_next_path(int called_on)
	{
		// Ignores a repeated call from the same trigger number until a different trigger has
		// fired.
		if(called_on==register)
		{
			print("that is why i am returning ");
			return;
		}	
		register=called_on;
		
		flag_working=true;
		block_used++;
		for_bridge++;
		
		
		// The bridge shows while for_bridge is above 9 and for_bridge mod 10 is 0, 1 or 2, so for
		// values such as 10, 11, 12 and 20 to 22.
		if((for_bridge%10)<3 && for_bridge>9)
		{
			if(bridge!=null)
			{
				bridge.SetActive(true);
			}
			
		}else
		{
			if(bridge!=null)
			{				
				bridge.SetActive(false);			
			}
		}
		
		
		
	}
}
