/*
 * Fades a head's nodes in over three seconds. Start makes every node transparent, Update raises
 * alpha every 0.3 seconds in proportion to elapsed time, and at three seconds it sets full alpha
 * and turns attacking back on.
 */
using UnityEngine;

public class Flicker : MonoBehaviour {

    MoveForDirection moveForDirection = null;
	// Use this for initialization
	void Start () {
        moveForDirection = gameObject.GetComponent<MoveForDirection>();
        // Requires a MoveForDirection on the same object; its node list is read again on every
        // fade step.
        for (int i = 0; i < moveForDirection.nodes.Count; i++)
        {
            Color c = moveForDirection.nodes[i].GetComponent<Renderer>().material.color;
            moveForDirection.nodes[i].GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 0);
        }
    }



    float time = 0;
    float elapsed = 0;
    bool isEnd = false;
	// Update is called once per frame
	void Update () {
        if(isEnd)
        {
            return ;
        }
         time += Time.deltaTime;
         elapsed += Time.deltaTime;

        if (time >= 0.3f)
        {
            time = 0;
            for (int i = 0; i < moveForDirection.nodes.Count; i++)
            {
                Color c = moveForDirection.nodes[i].GetComponent<Renderer>().material.color;
                // Alpha steps every 0.3 seconds, e.g. elapsed 1.5 gives 0.5.
                moveForDirection.nodes[i].GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, elapsed/ 3);
            }
        }

        if(elapsed >= 3)
        {

            for (int i = 0; i < moveForDirection.nodes.Count; i++)
            {
                Color c = moveForDirection.nodes[i].GetComponent<Renderer>().material.color;
                moveForDirection.nodes[i].GetComponent<Renderer>().material.color = new Color(c.r, c.g, c.b, 1);
                // Only nodes with AttackForMonster are released. Each such node sets isAttack on
                // every player node again, reaching them through the static GameInterface.player.
                AttackForMonster a = moveForDirection.nodes[i].GetComponent<AttackForMonster>();
                if (a != null)
                {
                    a.stopAttack = false;
                    for (int p = 0; p < GameInterface.player.nodes.Count; p++)
                    {
                        GameInterface.player.nodes[p].gameObject.GetComponent<AttackForPlayer>().isAttack = true;
                    }
                }
            }

            // Stops all later Update work, so the final alpha and attack flags are applied once.
            isEnd = true;
        }



    }
}
