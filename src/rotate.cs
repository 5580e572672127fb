using UnityEngine;

/// <summary>
/// Spins its object about x by speed degrees every frame, so the rate depends on frame rate.
/// </summary>
public class rotate : MonoBehaviour {
	public float speed = 6;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(speed,0,0);
	}
}
