/*
 * Counts time from the first Update, not from contact. After protectionBallTime seconds it sets
 * attackSpeed on the player's AttackForPlayer back to 1 and destroys itself. Any trigger contact
 * only hides the renderer.
 */
using UnityEngine;

public class ProtectionBall : MonoBehaviour
{
    public int protectionBallTime = 5;
    private float time = 0;
    /// <summary>
    /// 碰撞检索
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null)
        {
            return;
        }

        this.gameObject.GetComponent<Renderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= protectionBallTime)
        {
            GameInterface.player.gameObject.GetComponent<AttackForPlayer>().attackSpeed = 1f;
            Destroy(this.gameObject);
        }
    }
}
