/*
 * Timed slow effect. StartDo spawns a separate helper object carrying its own Deceleration, which
 * slows the hit node's owner. The helper flags the owner's nodes, and after effectTime seconds its
 * Update calls OverDo to restore speed and clear the flags. It then destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Deceleration : AttackEffect {

	// Use this for initialization
	void Start () {
	
	}

	GameObject player;

    /// <summary>
    /// 持续时间
	/// </summary>
	public float effectTime = 1;
    /// <summary>
    /// 比例
	/// </summary>
	public float effectRatio = 0.5f;

	bool isStart = false;

	float tempTime;

	// Update is called once per frame
	void Update () {
		if (isStart) {
						tempTime += Time.deltaTime;
						if (tempTime >= effectTime) {
								OverDo (player);
								tempTime = 0;
								Object.Destroy (this.gameObject);
						}
				}
	}
	
	public void DoDeceleration(GameObject go){
		go = go.GetComponent<Node> ().father;
		// A snake that is already slowed is skipped, so slows never stack; the unused helper goes.
		if (go.GetComponent<MoveForDirection> ().isDeceleration) {
			Object.Destroy (this.gameObject);
			return;		
		}
		player = go;
		// E.g. speed 4 with ratio 0.5 becomes 2.
		go.GetComponent<MoveForDirection> ().speed *= effectRatio;
		isStart = true;
		Show ();
	}
	
	public override void StartDo (GameObject go){
		// A new object per hit gives each slow its own timer and target, so it outlives this
		// component's own state.
		GameObject de = new GameObject();
		Deceleration d = de.AddComponent<Deceleration> ();
		d.effectTime = effectTime;
		d.effectRatio = effectRatio;
		d.DoDeceleration (go);
	}
	
	public override void OverDo (GameObject go){
				if (player == null) {
						return;
				}
		isStart = false;
		// Speed is recomputed by UpdateSpeed rather than divided back by the ratio.
		player.GetComponent<MoveForDirection> ().UpdateSpeed ();	
		Hide ();
	}
	
	public void Show(){
		List<GameObject> nodes = player.GetComponent<MoveForDirection> ().nodes;
		for (int i=0; i<nodes.Count; i++) {
			nodes[i].GetComponent<Node> ().ShowDeceleration ();
		}	
		player.GetComponent<MoveForDirection> ().isDeceleration = true;
	}
	
	public void Hide(){
		List<GameObject> nodes = player.GetComponent<MoveForDirection> ().nodes;
		for (int i=0; i<nodes.Count; i++) {
			nodes[i].GetComponent<Node> ().HideDeceleration ();
		}
		player.GetComponent<MoveForDirection> ().isDeceleration = false;	
	}
}
