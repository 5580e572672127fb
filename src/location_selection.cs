/*
 * Location menu: Play goes to the "car_selection" scene, while Desert records location 1 in the
 * static main_menu_car.location_selected and loads "level".
 */
using UnityEngine;

public class location_selection : MonoBehaviour {
	
	public static int track_selected;
	private float native_width = 1280;
	private float native_height = 800;
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	private void OnGUI () {
		
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,0f,0f), Quaternion.identity,new Vector3(rx, ry, 1f));
		
		// Button Rects are in the 1280x800 layout and are scaled by the GUI matrix above.
		if(GUI.Button(new Rect(900,0f+650,150,100), "Play"))
		{
			Application.LoadLevel("car_selection");
		}
		
		if(GUI.Button(new Rect(200,0f+300,150,100), "Desert"))
		{
			main_menu_car.location_selected=1;
			Application.LoadLevel("level");
		}
	}
}
