/*
 * Lays out the on-screen driving buttons once, when the scene starts, for the scheme in the shared
 * InGameGUI.control_modes. Mode 1 sets the tilt layout, mode 2 the touch layout, and any other
 * value leaves the scene as built.
 */
using UnityEngine;

public class Buttons_Controller : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (InGameGUI.control_modes == 1)
        {
            tilt_settings();
        }
        else if (InGameGUI.control_modes == 2)
        {
            touch_settings();
        }
	}
    public Transform acc_btn;
    public Transform brake_btn;
    public Transform fire_btn;
    public GameObject left_btn;
    public GameObject right_btn;
    public void tilt_settings()
    {
        acc_btn.position = new Vector3(0.81f, 0.20f, 0);
        brake_btn.position = new Vector3(0.15f, 0.16f, 0);
        left_btn.SetActive(false);
        right_btn.SetActive(false);
    }
    /// <summary>
    /// Shows the left and right buttons and moves both pedals toward the right, with brake at x 0.7
    /// beside accelerate at 0.89.
    /// </summary>
    public void touch_settings()
    {
        acc_btn.position = new Vector3(0.89f, 0.20f, 0);
        brake_btn.position = new Vector3(0.7f, 0.190f, 0);
        left_btn.SetActive(true);
        right_btn.SetActive(true);

    }   
}
