using UnityEngine;

/// <summary>
/// Marker type that Button finds for mouse-enter events.
/// </summary>
public class MouseEnter : Mouse {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
