/*
 * Base hooks run when an attack starts and ends; both do nothing.
 */
using UnityEngine;

public class AttackEffect : MonoBehaviour {

    //攻击开始
	public virtual void StartDo(GameObject go){
		
	}

    //攻击结束
	public virtual void OverDo(GameObject go){
		
	}
}
