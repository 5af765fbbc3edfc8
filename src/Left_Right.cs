/*
 * Allows attacks only on targets within 45° of either side of the node's heading.
 */
using UnityEngine;

public class Left_Right : AttackDirection {

	// Use this for initialization
	void Start () {
	
	}
	
	public override bool IsAttack(GameObject attackTarget){

		Vector3 p = attackTarget.transform.position - gameObject.transform.position;
		Vector3 controllerForward = gameObject.GetComponent<Node> ().forward;
		DirectionManager directionManager = new DirectionManager (controllerForward);
        //左面
		float left = GetCoefficientForward (p, directionManager.left);
		// E.g. facing up, offset (-2,1) scores 2 on the left and passes.
		if (left >= 1) {
			return true;
		}
        //右面
		float right = GetCoefficientForward (p, directionManager.right);
		if (right >= 1) {
			return true;
		}
		
        return false;
    }
}
