/*
 * Pickup that, when something tagged player touches it, removes every monster node within its
 * radius and then destroys itself.
 */
using UnityEngine;

public class Boom : MonoBehaviour {

	public float attackDistance = 2.5f;
	
	void OnTriggerEnter2D(Collider2D other){
		if(other == null){
			return;	
		}
		if(other.transform.tag.Equals("player")){
			// E.g. ZhaDan_Level 2 grows 2.5 to 3.0.
			attackDistance += Global.ZhaDan_Level*0.25f;
			GameObject[] monster= GameObject.FindGameObjectsWithTag ("monster");
			if(monster != null || monster.Length>0){
				for(int i=0;i<monster.Length;i++){
					if(Vector2.Distance(monster[i].transform.position,gameObject.transform.position) <= attackDistance){
						monster[i].GetComponent<Node>().father.GetComponent<MoveForDirection>().DelNode(monster[i]);
					}
				}
			}
			
			Object.Destroy (gameObject);
		}
	} 
}
