/*
 * Player-node attacker. Monsters within reach add themselves to targets through AddTarget. Update
 * visits one target per frame, collecting those in range and angle into attackTargets and dropping
 * out-of-range or destroyed ones. On a cooldown it fires AttackMode at the collected group. A
 * target closer than 0.1 units either uses up a Global.freeMove charge or kills this node.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttackForPlayer : MonoBehaviour {
	
	
	Vector3 up = new Vector3(0.0f, 1.0f, 0.0f);
	Vector3 down = new Vector3(0.0f, -1.0f, 0.0f);
	Vector3 left = new Vector3(-1.0f, 0.0f, 0.0f);
	Vector3 right = new Vector3(1.0f, 0.0f, 0.0f);
	
	GameObject[] monster;
	
	/// <summary>
    /// 攻击频率
	/// </summary>
	public float attackSpeed = 1f;

    /// <summary>
    /// 计数器
	/// </summary>
	float inittime = 1f;

    /// <summary>
    /// 计数器
	/// </summary>
	float time;

    /// <summary>
    /// 敌人集合
	/// </summary>
	public List<GameObject> targets = new List<GameObject>();

    /// <summary>
    /// 攻击数组
	/// </summary>
	public List<GameObject> attackTargets = new List<GameObject>();

    /// <summary>
    /// 攻击目标
	/// </summary>
	public GameObject attackTarget;

    /// <summary>
    /// 攻击方向
	/// </summary>
	public AttackDirection attackDirection;

    /// <summary>
    /// 攻击模式
	/// </summary>
	public AttackMode attackMode;

	/// <summary>
    /// 攻击音效
	/// </summary>
	public AudioSource music;

    /// <summary>
    /// 节点脚本
	/// </summary>
	public Node node;

	//数组指针
	int targetsPt;

    /// <summary>
    /// 开始攻击
	/// </summary>
	public bool isAttack = false;
	// Use this for initialization
	void Start () {

		attackDirection = gameObject.GetComponent<AttackDirection> ();
		attackMode = gameObject.GetComponent<AttackMode> ();
		music = gameObject.GetComponent<AudioSource> ();
		node = gameObject.GetComponent<Node> ();
		if(Global.buyGongJiJiaSu){
			// With Global.buyGongJiJiaSu set, the interval is a quarter of the node's; e.g. 2 s
			// becomes 0.5 s.
			attackSpeed = node.attackSpeed*0.25f;
		}else{
			attackSpeed = node.attackSpeed;
		}
	}
	
	//添加攻击目标
	public void AddTarget(GameObject go){
		// Rejects duplicates so each monster appears once however often it registers.
		for (int i=0; i<targets.Count; i++) {
						if (targets [i] == go) {
								return;
						}
		}
		targets.Add (go);		
	}
	
	// Update is called once per frame
	void Update () {

		if (targets.Count == 0){
						return;	
		}
		// At the end of a pass the collected group is emptied and scanning restarts, spending that
		// frame without attacking.
		if (targetsPt >= targets.Count ) {
                attackTargets.Clear();
				targetsPt = 0;			
				return;
		}
		attackTarget = targets[targetsPt];
		// Destroyed objects compare equal to null in Unity and are pruned here.
		if (attackTarget == null) {
			targets.RemoveAt (targetsPt);
				return;
		}
            float dis = Vector2.Distance(attackTarget.transform.position, gameObject.transform.position);
            if (dis <= attackDirection.attackDistance)
            {
                if (attackDirection.IsAttack(attackTarget))
                {
                    // Added once per pass, because the list is cleared when the pass ends.
                    attackTargets.Add(attackTarget);
                }
                // Contact distance: touching a monster costs a free-move charge or the node.
                if (dis <= 0.1f)
                {
                    if (isAttack)
                    { 
                        // Each charge absorbs one contact and removes the named child effect from
                        // the first player node, if present.
                        if (Global.freeMove > 0)
                        {
                            Global.freeMove--;
                            Transform t = GameInterface.player.nodes[0].gameObject.transform.Find("系统加防状态PFB(Clone)");
                            if (t != null)
                            {
                                Object.Destroy(t.gameObject);
                            }
                        }
                        else
                        {
                            // A monster with stopAttack set does no contact damage.
                            if (!(attackTarget.GetComponent<AttackForMonster>().stopAttack))
                            {
                                gameObject.GetComponent<Node>().Dead();
                            }
                        }
                    }
                }
            }
            else {
                // Out-of-range targets leave both lists and must register again through AddTarget.
                attackTargets.Remove(attackTarget);
                targets.RemoveAt(targetsPt);
            }

		
		
		// The sound and cooldown reset happen only when AttackMode reports that a strike happened;
		// an empty group returns false and leaves time running.
		if (time >= attackSpeed || time == 0) {
            if (attackMode.Attack(attackTargets))
            {
				if(music != null){
					music.Play();			
				}	
				time = 0;		
			}	
		}
        time += Time.deltaTime;
        targetsPt++;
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
}
