using UnityEngine;

public class bike_change_texture : MonoBehaviour {

    // Use this for initialization
    void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
