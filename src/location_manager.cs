/*
 * Turns on three scenery objects for the location chosen in the menu. Location 1 uses entries 1 to
 * 3, location 2 uses 4 to 6, location 3 uses 7 to 9 and location 4 uses 10 to 12. Locations 3 and
 * 4 also enable night_lights, and any other value enables nothing.
 */
using UnityEngine;

public class location_manager : MonoBehaviour 
{

	/// <summary>
	/// Needs at least 13 entries; index 0 is not used here.
	/// </summary>
	public GameObject[] locations;
	
	public GameObject night_lights;
	
	
	void Start () 
	{
		if(main_menu_car.location_selected==1)
		{
			locations[1].SetActive(true);
			locations[2].SetActive(true);
			locations[3].SetActive(true);
		}
		else if(main_menu_car.location_selected==2)
		{
			locations[4].SetActive(true);
			locations[5].SetActive(true);
			locations[6].SetActive(true);
		}
		else if(main_menu_car.location_selected==3)
		{
			locations[7].SetActive(true);
			locations[8].SetActive(true);
			locations[9].SetActive(true);
			night_lights.SetActive(true);
		}
		else if(main_menu_car.location_selected==4)
		{
			locations[10].SetActive(true);
			locations[11].SetActive(true);
			locations[12].SetActive(true);
			night_lights.SetActive(true);
		}
	}
	
}
