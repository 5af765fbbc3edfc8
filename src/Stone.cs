using UnityEngine;

/// <summary>
/// A gem on the field: when the player touches it, this run's stones go up by one and the count
/// is shown, then the gem is destroyed.
/// </summary>
public class Stone : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }
        if (other.transform.tag.Equals("player"))
        {
            Global.stoneCount++;
            GameInterface.GetSceneUI().SetCoinCount(Global.stoneCount);
            Destroy(gameObject);
        }
    }
}
