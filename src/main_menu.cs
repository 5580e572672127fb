/*
 * Mode menu: each button stores its mode (1 or 2) in the static game_mode, which keeps its value
 * across scene loads, and then loads the "level" scene.
 */
using UnityEngine;

public class main_menu : MonoBehaviour {
	
	private float native_width = 1280;
	private float native_height = 800;
	
	public static int game_mode=0;
	
	// Use this for initialization
	private void Start () {
	}
	
	private void OnGUI () {
		
		// Scale factors from the 1280x800 layout, recomputed every GUI pass.
		float rx = Screen.width / native_width;
		float ry = Screen.height / native_height;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f,0f,0f), Quaternion.identity,new Vector3(rx, ry, 1f));
		
		if(GUI.Button(new Rect(0f+100,0f+100,200,200), "1 Way"))
		{
			game_mode=1;
			Application.LoadLevel("level");
		}
		
		if(GUI.Button(new Rect(0f+400,0f+100,200,200), "2 Way"))
		{
			game_mode=2;
			Application.LoadLevel("level");
		}
	}
}
