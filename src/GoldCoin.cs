/*
 * Counts a coin pickup: when a collider tagged "player" enters this trigger,
 * Global.coinCurrentGame rises by one and the coin is destroyed.
 */
using UnityEngine;

public class GoldCoin : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }
        if (other.transform.tag.Equals("player"))
        {
            Global.coinCurrentGame++;
            Destroy(gameObject);
        }
    }
}
