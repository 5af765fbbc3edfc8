using UnityEngine;

/// <summary>
/// A chest pickup: when the player touches it, it spills gems that stay where they fall, then
/// destroys itself.
/// </summary>
public class TreasureBox : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }
        if (other.transform.tag.Equals("player"))
        {
            Camera.main.GetComponent<GameScene>().PassReward(false);
            Destroy(gameObject);
        }
    }
}
