/*
 * A pickup that heals every member of the player's team when a "player"-tagged collider touches
 * it, then destroys itself.
 */
using UnityEngine;

public class PlusHp : MonoBehaviour
{

    //是不是加多人
    public bool isAll = false;
    //加血数量
    public int plusHp = 1 * 40 * 2;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }

        if (other.transform.tag.Equals("player"))
        {
            // The level bonus adds to the field itself. Example: the default 80 at level 2 gives
            // 120 per member, and AddHp still caps it at each member's max.
            plusHp += Global.XuePing_Level * 20;
            for (int i = 0; i < GameInterface.player.nodes.Count; i++)
            {
                GameInterface.player.nodes[i].GetComponent<Node>().AddHp(plusHp);
            }
            Destroy(this.gameObject);
        }
    }
}
