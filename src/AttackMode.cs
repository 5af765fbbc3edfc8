using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base attack mode: both overloads report no attack; the return value tells callers whether to
/// reset their cooldown.
/// </summary>
public class AttackMode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 攻击方式
	/// </summary>
	public virtual bool Attack(List<GameObject> enemy){

		return false;
	}

    /// <summary>
    /// 攻击方式
	/// </summary>
	public virtual bool Attack(GameObject enemy){
		
		return false;
	}
}
