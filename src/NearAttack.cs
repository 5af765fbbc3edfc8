/*
 * Melee attack. Every non-null entry gets the attacker's AttackEffect, and those with a different
 * tag also take damage through Node.UpdateHp. A weapon animation plays, oriented by the node's
 * heading, with at most one live weapon instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class NearAttack : AttackMode {
	
	/// <summary>
    /// 武器
	/// </summary>
	public GameObject weapon;

    /// <summary>
    /// 攻击类型
	/// </summary>
	public SputteringTypeEx sputteringTypeEx;

	GameObject weaponA;
	
   
    /// <summary>
    /// 攻击方式
	/// </summary>
	public override bool Attack(List<GameObject> enemy){

		if (enemy.Count == 0) {
						return false;
				}

		for (int i=0; i<enemy.Count; i++) {
			if(enemy[i] == null){
				continue;	
			}
			if(enemy[i].gameObject.tag != this.gameObject.tag){
				enemy[i].GetComponent<Node>().UpdateHp(this.gameObject);
			}	

			// The effect runs even on same-tag entries that take no damage.
			AttackEffect attackEffect = gameObject.GetComponent<AttackEffect>();
			if(attackEffect != null){
				  attackEffect.StartDo(enemy[i]);
				}
		}

		if (this.weapon != null) {
			PlayWeapon();		
		}

		// True whenever the list is non-empty, even if every entry was null.
		return true;
	}

    /// <summary>
    /// 播放武器动画
	/// </summary>
	public void PlayWeapon(){
		if (weaponA != null) {
			Object.Destroy (weaponA);		
		}	
		weaponA = GameObject.Instantiate(weapon);
		weaponA.transform.parent = gameObject.transform;
		// Clockwise turns from the up heading: right -90, down -180, left -270.
		if (gameObject.GetComponent<Node> ().forward.x > 0) {
			weaponA.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), -90);		
		} else if (gameObject.GetComponent<Node> ().forward.x < 0) {
			weaponA.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), -270);		
		} else if (gameObject.GetComponent<Node> ().forward.y > 0) {
			weaponA.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), 0);		
		} else if (gameObject.GetComponent<Node> ().forward.y < 0) {
			weaponA.transform.Rotate (new Vector3 (0.0f, 0.0f, 1.0f), -180);		
		}
		weaponA.transform.position = gameObject.transform.position;
		weaponA.GetComponentInChildren<Animator> ().Play (0);
	}
}
