using UnityEngine;

/// <summary>
/// Marker type that Button finds for mouse-exit events.
/// </summary>
public class MouseExit : Mouse {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
