/*
 * Freeze pickup. On the first trigger entry by an object tagged "player", it marks its DelItem
 * dead. For every object tagged "monster" it stops the parent MoveForDirection, freezes the Node
 * and sets stopAttack, then hides itself with zero alpha. After the duration, Update undoes those
 * three changes on the monsters still alive and destroys the item.
 */
using UnityEngine;
using System;

/// <summary>
/// 减速类。
/// 碰撞到时会把怪物的速度投放到最低。
/// </summary>
public class MinusSpeed : MonoBehaviour
{
    private float time;
    private GameObject[] monsters;
    private bool isOver;

    public int minusSpeedTime = 10;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other == null || isOver)
        {
            return;
        }
        if (other.transform.tag.Equals("player"))
        {
            this.gameObject.GetComponent<DelItem>().isDead = true;
            isOver = true;
            monsters = GameObject.FindGameObjectsWithTag("monster");
            // The level extends the duration, so a level of 2 makes it 12 seconds.
            minusSpeedTime += Global.BingDong_Level;
            if (monsters != null || monsters.Length > 0)
            {
                for (int i = 0; i < monsters.Length; i++)
                {                    
                    monsters[i].GetComponent<Node>().father.GetComponent<MoveForDirection>().isRun = false;
                    monsters[i].GetComponent<Node>().SetFrozen(true);
                    monsters[i].GetComponent<AttackForMonster>().stopAttack = true;
                }
            }
            this.gameObject.GetComponent<Renderer>().material.color = new Color(this.gameObject.GetComponent<Renderer>().material.color.r, this.gameObject.GetComponent<Renderer>().material.color.g, this.gameObject.GetComponent<Renderer>().material.color.b, 0);
            
        }
    }
    void Update()
    {
        // monsters stays null until pickup, so the timer counts only from the pickup onward.
        if (monsters == null || monsters.Length == 0)
        {
            return;
        }
        time += Time.deltaTime;
        if (time >= minusSpeedTime)
        {
            if (monsters != null || monsters.Length > 0)
            {
                for (int i = 0; i < monsters.Length; i++)
                {
                    // A monster destroyed during the freeze compares equal to null through Unity's
                    // overloaded check, so it is skipped.
                    if (monsters[i] == null)
                    {
                        continue;                    
                    }
                    monsters[i].GetComponent<Node>().father.GetComponent<MoveForDirection>().isRun = true;
                    monsters[i].GetComponent<Node>().SetFrozen(false);
                    monsters[i].GetComponent<AttackForMonster>().stopAttack = false;
                }
            }
            Destroy(this.gameObject);
        }
    }

}
