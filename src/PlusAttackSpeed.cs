using UnityEngine;

public class PlusAttackSpeed : MonoBehaviour
{

    public int plusAttackSpeedTime = 10;

    bool isTrigger = false;
    float time = 0;
    /// <summary>
    /// 碰撞检索
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first touch counts; the hidden pickup stays to time the boost.
        if (other == null || isTrigger)
        {
            return;
        }


        //全部队伍所有攻速加快
        if (other.transform.tag.Equals("player"))
        {
            // Duration grows with Global.GongJiJiaSu_Level, e.g. 10 seconds at level 2 gives 12
            // seconds.
            plusAttackSpeedTime += Global.GongJiJiaSu_Level;
            for (int i = 0; i < GameInterface.player.nodes.Count; i++)
            {
                GameInterface.player.nodes[i].GetComponent<AttackForPlayer>().attackSpeed = 2f;
            }

            // Only hidden, not destroyed, so Update can count down and restore speed 1 on every
            // node present at expiry.
            this.gameObject.GetComponent<Renderer>().enabled = false;
            isTrigger = true;

        }

    }
    // Update is called once per frame
    void Update()
    {
        if (!isTrigger)
        {
            return;
        }
        time += Time.deltaTime;
        if (time >= plusAttackSpeedTime)
        {
            for (int i = 0; i < GameInterface.player.nodes.Count; i++)
            {
                GameInterface.player.nodes[i].GetComponent<AttackForPlayer>().attackSpeed = 1f;
            }
            Destroy(this.gameObject);
        }
    }
}
