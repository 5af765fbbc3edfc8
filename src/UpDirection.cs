/*
 * Allows attacks when the target lies ahead with a score of at least attackOffset; 1 means within
 * 45°, 2 narrows it to about 26.6°.
 */
using UnityEngine;

public class UpDirection : AttackDirection {

	public float attackOffset = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	public override bool IsAttack(GameObject attackTarget){

		Vector3 p = attackTarget.transform.position - gameObject.transform.position;
		float coefficient = GetCoefficientForward (p, gameObject.GetComponent<Node> ().forward);
		if (coefficient >= attackOffset) {
			return true;
			
		}
		
		return false;
	}
}
