/*
 * Magnet pickup. On the first trigger entry by an object tagged "player", it marks its DelItem
 * dead and sets Global.magnet. It adds a RunTo aimed at the player to every object tagged "stone"
 * that exists at that moment, then hides itself by setting alpha to 0. Update destroys it when its
 * timer passes magnetTime.
 */
using UnityEngine;
using System;

/// <summary>
/// 磁铁类 
/// 拾取时会把石头吸到玩家身边。
/// </summary>
public class Magnet : MonoBehaviour {
    private bool isTri;
    private float time;
    private int magnetTime = 10;
	void Awake () {
        isTri = false;
    }	

    void OnTriggerEnter2D(Collider2D other)
    {
        // isTri makes the pickup run only once, even if several colliders enter.
        if (isTri)
        {
            return;
        }
        if (other == null)
        {
            return;
        }

        if (other.transform.tag.Equals("player"))
        {
            isTri = true;            
            this.gameObject.GetComponent<DelItem>().isDead = true;
            Global.magnet = true;
            // The level lengthens the same timer, so a level of 3 raises the limit from 10 to 13
            // seconds.
            magnetTime += Global.CiTie_Level;
            GameObject[] stones = GameObject.FindGameObjectsWithTag("stone");
            if (stones != null)
            {
                for (int i = 0; i < stones.Length; i++)
                {
                    stones[i].AddComponent<RunTo>().target = GameInterface.player.gameObject;                   
                }
            }
            this.gameObject.GetComponent<Renderer>().material.color = new Color(this.gameObject.GetComponent<Renderer>().material.color.r, this.gameObject.GetComponent<Renderer>().material.color.g, this.gameObject.GetComponent<Renderer>().material.color.b, 0);
        }
    }

    void Update()
    {
        // The timer runs from Awake and not from pickup, so an unpicked magnet is still destroyed
        // after magnetTime seconds; only a picked one ends the magnet effect.
        time += Time.deltaTime;
        if (time >= magnetTime)
        {
            if (isTri)
            {
                Global.magnet = false;
            }
            isTri = false;
            Destroy(this.gameObject);
        }
    }
}
