using UnityEngine;

/// <summary>
/// Marker type that Button finds for mouse-down events.
/// </summary>
public class MouseDown : Mouse {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
