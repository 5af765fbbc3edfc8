/*
 * Base for attack-direction rules: IsAttack rejects every target unless a subclass overrides it,
 * and GetCoefficientForward supplies the shared angle test.
 */
using UnityEngine;

public class AttackDirection : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


    public float attackDistance;

	Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);
	Vector3 down = new Vector3(0.0f, -1.0f, 0.0f);
	Vector3 left = new Vector3(-1.0f, 0.0f, 0.0f);
	Vector3 right = new Vector3(1.0f, 0.0f, 0.0f);

	public virtual bool IsAttack(GameObject attackTarget){

		return false;
	}

    //获取敌人位置相对给定方向的系数，不在该方向一侧时为0
	protected float GetCoefficientForward(Vector3 position, Vector3 fireF){

		// Along-axis over cross-axis part of the offset, 0 if behind; e.g. offset (1,2) with up
		// gives 2, so 1 or more means within 45°.
		float result = 0;
		Vector3 p = position.normalized;
		if (fireF == up) {
			if (position.y > 0) {
				result = p.y/Mathf.Abs(p.x);
			}		
		}
		
		if (fireF == down) {
			if (position.y < 0) {
				result =  Mathf.Abs(p.y)/Mathf.Abs(p.x);
			}
		}
		
		if (fireF == right) {
			if (position.x > 0) {
				result = p.x/Mathf.Abs(p.y);
			}
		}
		
		if (fireF == left) {
			if (position.x < 0){
				result =  Mathf.Abs(p.x)/Mathf.Abs(p.y);
			}	
		}
		
		return result;
		
	}
}
