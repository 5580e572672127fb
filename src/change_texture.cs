/*
 * Sets this renderer's material texture from the location chosen in the menu. Location 1 uses
 * env_textures[1] and location 2 uses env_textures[2]; other values keep the current texture.
 */
using UnityEngine;

public class change_texture : MonoBehaviour 
{
	private Renderer mine_renderer;
	int current_tex_no;
	public Texture[] env_textures;	
	
	void Start () 
	{
		mine_renderer=gameObject.GetComponent<Renderer>();	
		if(main_menu_car.location_selected==1)
		{
			mine_renderer.material.mainTexture=env_textures[1];
		}
		if(main_menu_car.location_selected==2)
		{
			mine_renderer.material.mainTexture=env_textures[2];
		}
		
	}
		
}
