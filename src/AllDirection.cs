using UnityEngine;

/// <summary>
/// Attack direction that accepts a target at any angle.
/// </summary>
public class AllDirection : AttackDirection {

	// Use this for initialization
	void Start () {
	
	}

    //方向为任意方向
	public override bool IsAttack(GameObject attackTarget){
		return true;
	}
}
