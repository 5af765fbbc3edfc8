/*
 * A pickup touched by a "player"-tagged collider marks its DelItem dead and adds a shield visual
 * to the first team member if one is missing. It then adds one absorbed hit to Global.freeMove and
 * destroys itself.
 */
using UnityEngine;

public class Protection : MonoBehaviour
{


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }

        if (other.transform.tag.Equals("player"))
        {
            this.gameObject.GetComponent<DelItem>().isDead = true;
            if (GameInterface.player.nodes[0].gameObject.transform.Find("系统加防状态PFB(Clone)") == null)
            {
                GameObject shieldEffect = Instantiate(Resources.Load("系统加防状态PFB")) as GameObject;
                shieldEffect.transform.parent = GameInterface.player.nodes[0].gameObject.transform;
                shieldEffect.transform.position = GameInterface.player.nodes[0].gameObject.transform.position;
            }


            // The counter goes up even when the visual already exists, so stacked pickups show one
            // shield but absorb several hits.
            Global.freeMove++;
            Destroy(this.gameObject);
        }
    }


}
