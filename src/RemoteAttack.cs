/*
 * Ranged attack: builds one physics-driven bullet aimed from this object at a target, either the
 * nearest non-null entry of a list or a given object, and passes its splash settings to Bullet.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoteAttack : AttackMode {
	
	/// <summary>
	/// 溅射距离
	/// </summary>
	public float sputteringDistance;

    /// <summary>
    /// 溅射类型
	/// </summary>
	public SputteringTypeEx sputteringType;
    /// <summary>
    /// 子弹
	/// </summary>
	public GameObject bullet;


	float distance = 0;
	GameObject enemy;
	
   
    /// <summary>
    /// 攻击方式
	/// </summary>
	public override bool Attack(List<GameObject> enemys){
		
		distance = 0;
		enemy = null;
				if (enemys == null || enemys.Count == 0) {
						return false;
				}

		for (int i=0; i<enemys.Count;i++){
				if(enemys[i] == null){
					continue;	
				}
		// A distance of 0 means no target yet; e.g. enemies at 3 and 2 units leave the second
		// chosen.
		if(distance == 0){
				distance = Vector2.Distance(enemys[i].transform.position,gameObject.transform.position);
				enemy = enemys[i];
			} else {
				float d = Vector2.Distance(enemys[i].transform.position,gameObject.transform.position);
				if(d<distance){
					distance = d;
					enemy = enemys[i];
				}
			}	
		}
		
				// With only null entries there is no target.
				if (enemy == null) {
						return false;
				}
		GameObject bulletObject = Object.Instantiate(bullet);
		Bullet b = bulletObject.GetComponent<Bullet>();
		// Non-kinematic, gravity-free body plus trigger collider, so the bullet reports overlaps
		// without being pushed.
		Rigidbody2D body = bulletObject.AddComponent<Rigidbody2D> ();
						body.isKinematic = false;
		body.gravityScale = 0;
		bulletObject.AddComponent<BoxCollider2D> ().isTrigger = true;
		bulletObject.tag = "bullet";
		b.SetController(gameObject);
		// Unnormalised offset toward the target; SetForward receives it as is.
		Vector3 f = enemy.transform.position-gameObject.transform.position;
		b.SetForward (f);
		
		
		b.target = enemy;
        b.SetStartPosition(gameObject.transform.position);

		b.sputteringDistance = sputteringDistance;
		b.sputteringType = sputteringType;
		
		
		return true;
	}
	
    /// <summary>
    /// 攻击方式
	/// </summary>
	public override bool Attack(GameObject enemy){
		
		// Reset so a later list call starts its search fresh.
		distance = 0;
		if (enemy == null) {
			return false; 
		}
		GameObject bulletObject = Object.Instantiate(bullet);
		Bullet b = bulletObject.GetComponent<Bullet>();
		Rigidbody2D body = bulletObject.AddComponent<Rigidbody2D> ();
		body.isKinematic = false;
		body.gravityScale = 0;
		bulletObject.AddComponent<BoxCollider2D> ().isTrigger = true;
		bulletObject.tag = "bullet";
		b.SetController(gameObject);
		Vector3 f = enemy.transform.position-gameObject.transform.position;
		b.SetForward (f);
		
		
		b.target = enemy;
		b.SetStartPosition(gameObject.transform.position);
		
		b.sputteringDistance = sputteringDistance;
		b.sputteringType = sputteringType;
		
		
		return true;
	}
}
