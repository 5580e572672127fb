/*
 * Fades the main light between day and night levels and toggles rain, switched by day() and
 * night() calls. Each frame color_threshold moves 0.1 per second toward 0.5 by day or 0.2 by
 * night, so the first day fade from 0 takes 5 seconds. Rain is set only while a fade runs. Light
 * intensity follows the threshold only for locations 1 and 2; higher locations start dark and stay
 * dark.
 */
using UnityEngine;

public class day_night_controller : MonoBehaviour 
{
	public GameObject rain_obj;
	bool is_day;
	float color_threshold;
	public Light  main_light;
	
	void Start () 
	{		
		is_day=true;		
		if(main_menu_car.location_selected>2)
		{
			main_light.intensity=0;
		}
	}
	
	
	void Update () 
	{
		if(is_day)
		{		
				if(color_threshold!=0.5f)
				{				
					color_threshold=Mathf.MoveTowards(color_threshold,0.5f,0.1f*Time.deltaTime);					
					rain_obj.SetActive(false);
					if(main_menu_car.location_selected<=2)
					{
						main_light.intensity=color_threshold;
					}
				}
						
		}else
		{			
			if(color_threshold!=0.2f)
			{				
				color_threshold=Mathf.MoveTowards(color_threshold,0.2f,0.1f*Time.deltaTime);				
				rain_obj.SetActive(true);
				if(main_menu_car.location_selected<=2)
				{
					main_light.intensity=color_threshold;
				}
			}	
				
		}
		
	}
	
	
	
	
	public void day()
	{
		is_day=true;
	}
	
	public void night()
	{
		is_day=false;
	}
}
