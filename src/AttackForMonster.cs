/*
 * Monster-side attacker. Each frame it takes the next node of GameInterface.player in round-robin
 * order. Within 5 units it registers itself with that node's AttackForPlayer so the node can fight
 * back. Within its AttackDirection range, with stopAttack cleared, a permitted angle and an
 * elapsed cooldown, it fires through AttackMode. Only one node is examined per frame.
 */
using UnityEngine;

public class AttackForMonster : MonoBehaviour {
	
	Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);
	Vector3 down = new Vector3(0.0f, -1.0f, 0.0f);
	Vector3 left = new Vector3(-1.0f, 0.0f, 0.0f);
	Vector3 right = new Vector3(1.0f, 0.0f, 0.0f);
	
	GameObject[] monster;
	
	/// <summary>
	/// Registration radius, separate from the weapon range in attackDirection.attackDistance.
	/// </summary>
	float attackDistance = 5f;
	//攻击频率
	float attackSpeed = 1f;
	//计数器
	float time;
	//攻击对象
	GameObject attackTarget;


    /// <summary>
    /// 攻击方向
	/// </summary>
	public AttackDirection attackDirection;

    /// <summary>
    /// 攻击模式
	/// </summary>
	public AttackMode attackMode;

	//数组指针
	int targetsPt;

    /// <summary>
    /// 停止攻击
	/// </summary>
	public bool stopAttack = true;

	// Use this for initialization
	void Start () {
		attackDirection = gameObject.GetComponent<AttackDirection> ();
		attackMode = gameObject.GetComponent<AttackMode> ();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (attackTarget == null) {

			// Nothing to check while the player has no nodes.
			if (GameInterface.player.nodes == null || GameInterface.player.nodes.Count == 0) {
				return;
				
			}

			// Wraps the pointer, so with 3 nodes each one is checked every third frame.
			if (targetsPt >= GameInterface.player.nodes.Count) {
				targetsPt = 0;
			}
			attackTarget = GameInterface.player.nodes[targetsPt];
			targetsPt++;
		}
		
		
		if (Vector2.Distance (attackTarget.transform.position, gameObject.transform.position) <= attackDistance) {
						AttackForPlayer af = attackTarget.GetComponent<AttackForPlayer> ();
						// AddTarget ignores duplicates, so calling it every frame is harmless.
						af.AddTarget (gameObject);
						if (Vector2.Distance (attackTarget.transform.position, gameObject.transform.position) <= attackDirection.attackDistance) {
								// Starts true, so no attack fires until it is set false;
								// AttackForPlayer also reads it to decide whether contact kills a
								// node.
								if (stopAttack) {
										return;			
								} 
								if (attackDirection.IsAttack (attackTarget)) {
										// Since time starts at 0, the first attack fires at once;
										// after that, e.g. with attackSpeed 1, it waits until time
										// reaches 1 s.
										if (time >= attackSpeed || time == 0) {		
												if (attackMode.Attack (attackTarget)) {
														time = 0;		
												}	
										}
								}

						}
				}
		// Cleared every frame so the next frame moves on to the next node.
		attackTarget = null;
		time+=Time.deltaTime;
	}

	float GetCoefficientForward(Vector3 position, Vector3 fireF){
		 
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

	void GetEnemy(){
				if (transform.gameObject.tag.Equals ("monster")) {
						monster = GameObject.FindGameObjectsWithTag ("player");				
				} else if (transform.gameObject.tag.Equals ("player")) {
						monster = GameObject.FindGameObjectsWithTag ("monster");				
				}
		}
		
		bool IsHaveEnemy(){
				if (monster == null || monster.Length == 0) {
						return false;
				}
				return true;
		}
}
