/*
 * Allows attacks within 45° of forward, left or right, so only the rear quarter is excluded.
 */
using UnityEngine;

public class Up_Left_Right : AttackDirection {

	// Use this for initialization
	void Start () {
	
	}
	
	public override bool IsAttack(GameObject attackTarget){

		Vector3 p = attackTarget.transform.position - gameObject.transform.position;
		Vector3 controllerForward = gameObject.GetComponent<Node> ().forward;
		float up = GetCoefficientForward (p, controllerForward);
		if (up >= 1) {
			return true;
		}
		
		// Left and right are rebuilt from the heading on each check.
		DirectionManager directionManager = new DirectionManager (controllerForward);
		
		float left = GetCoefficientForward (p, directionManager.left);
		if (left >= 1) {
			return true;
		}
		
		float right = GetCoefficientForward (p, directionManager.right);
		if (right >= 1) {
			return true;
		}
		
		return false;
	}
}
