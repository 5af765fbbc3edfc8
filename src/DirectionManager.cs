/*
 * Derives left, right and back from a single axis-aligned forward in the XY plane; y is tested
 * before x, and a zero forward leaves all three zero.
 */
using UnityEngine;

public class DirectionManager  {

	public Vector3 forward;

	public Vector3 left;
	public Vector3 right;
	public Vector3 back;

	public DirectionManager(Vector3 forward){
		this.forward = forward;
		UpdateDirection ();
	}

	public void UpdateDirection(){
		// E.g. forward (1,0,0) gives left (0,1,0), right (0,-1,0), back (-1,0,0).
		if (forward.y > 0) {
			left = new Vector3(-1.0f, 0.0f, 0.0f);
			right = new Vector3(1.0f, 0.0f, 0.0f);
			back = new Vector3(0.0f, -1.0f, 0.0f);
		}
		else if(forward.y < 0) {
			left = new Vector3(1.0f, 0.0f, 0.0f);
			right = new Vector3(-1.0f, 0.0f, 0.0f);
			back = new Vector3(0.0f, 1.0f, 0.0f);
		}
		else if (forward.x > 0) {
			left = new Vector3(0.0f, 1.0f, 0.0f);
			right = new Vector3(0.0f, -1.0f, 0.0f);
			back =new Vector3(-1.0f, 0.0f, 0.0f);
		}
		
		else if (forward.x < 0) {
			left = new Vector3(0.0f, -1.0f, 0.0f);
			right = new Vector3(0.0f, 1.0f, 0.0f);
			back = new Vector3(1.0f, 0.0f, 0.0f);
		}
		
	}
}
