/*
 * Puts the selected vehicle's texture on this object's renderer, and on the main menu re-applies
 * it every frame so that selection changes show at once.
 */
using UnityEngine;

public class biker_change_texture : MonoBehaviour {
    private Renderer mine_renderer;
    public Texture[] env_textures;
    public bool is_main_menu;
    public GameObject animator;

    // Use this for initialization
    void Start () {
        mine_renderer = GetComponent<Renderer>();
        // car_selected indexes env_textures directly, so the array needs an entry for every
        // selectable index.
        mine_renderer.material.mainTexture = env_textures[car_selection.car_selected];
        if(is_main_menu)
        {
            // Speed 0.01 nearly freezes the loop on the menu.
            animator.animation["drive_loop"].speed = 0.01f;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (!is_main_menu)
            return;
        mine_renderer.material.mainTexture = env_textures[car_selection.car_selected];
	}
}
