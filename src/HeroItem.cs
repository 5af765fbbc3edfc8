/*
 * Turns a hero pickup into a team member. When a collider tagged "player" touches it, the object's
 * name, set by CreateItem, is parsed as the hero id. That hero is added under the touching node's
 * father, and the pickup is destroyed.
 */
using UnityEngine;

public class HeroItem : MonoBehaviour {

    GameScene gameScene;

	// Use this for initialization
	void Start () 
    {
        gameScene = Camera.main.GetComponent<GameScene>();
    }


    void OnTriggerEnter2D(Collider2D other)
    {
		if (other == null)
        {
            return;
        }
		if (other.transform.tag.Equals("player"))
		{
            Node nodeMain=other.GetComponent<Node>();
            int heroId = int.Parse(gameObject.name);
            GameInterface.AddHero(nodeMain.father, heroId, "player");
            Destroy(gameObject);
		}
    }
}
