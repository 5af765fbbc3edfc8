/*
 * Spawns monsters on a timer for the current map. SetMapMonsterInfo must be called first to store
 * the settings, set the interval and enable spawning. Update checks every 0.1 s and calls
 * CreateMonster once the interval has passed. CreateMonster picks a random spot, spawns either the
 * scripted entry for the current spawn number or a random group, then decrements monsterMax. Once
 * monsterMax reaches 0, the next attempt disables spawning and clears isHaveMonster.
 */
using UnityEngine;
using System;

public class MonsterFactory
{
    private MapMonsterInfo mapMonsterInfo;     // 地图上出生的怪物信息
    private bool createOver;            // 给工厂发召唤命令之后，工厂是否可以继续召唤
    private int createMonsterCount;     // 回合制地图召唤怪物计数

    private float createTime;       // 召唤怪物的时间间隔
    private float time;             // 召唤怪物的时间计数。
    public bool isHaveMonster = true;   // 地图上是否还有怪物。这个可以作为最后的怪物召唤结束的判断条件    
    private float updateTime;

    /// <summary>
    /// 把地图的出生怪物信息告诉工厂类。
    /// 当设置这个参数的时候，就和上一张地图的逻辑不同了。
    /// </summary>
    /// <param name="m">新地图上的怪物信息。</param>
    public void SetMapMonsterInfo(MapMonsterInfo m)
    {
        mapMonsterInfo = m;
        // Integer division and the clamp mean levels 0 to 5 add 1 second and level 6 and up add
        // nothing. For example, createMonsterTime 3 at level 4 gives a 4-second interval.
        int multiple = Global.currentMapLevel / 6;
        float t = 1 - multiple;
        if (t < 0)
        {
            t = 0;
        }
        this.createTime = mapMonsterInfo.createMonsterTime + t;
        createOver = true;
    }

    /// <summary>
    /// 召唤怪物
    /// </summary>
    private void CreateMonster()
    {
        if (mapMonsterInfo == null || mapMonsterInfo.monsterMax <= 0)
        {
            this.createOver = false;
            this.isHaveMonster = false;
            return;
        }
        createMonsterCount++;
        // Each axis gets a random sign and a magnitude from 0 to size/2 - 1. With the default 7,
        // Next(3) yields -2 to 2 on each axis.
        int signX = GameInterface.rand.Next(2);
        int signY = GameInterface.rand.Next(2);
        int hengzuo = 0;
        int shuxia = 0;
        if (signX > 0)
        {
            hengzuo = GameInterface.rand.Next(mapMonsterInfo.mapWidth / 2);                  //生成一个怪物召唤油烧位置
        }
        else
        {
            hengzuo = -GameInterface.rand.Next(mapMonsterInfo.mapWidth / 2);                  //生成一个怪物召唤油烧位置
        }

        if (signY > 0)
        {
            shuxia = GameInterface.rand.Next(mapMonsterInfo.mapHeight / 2);                  //生成一个怪物召唤油烧位置
        }
        else
        {
            shuxia = -GameInterface.rand.Next(mapMonsterInfo.mapHeight / 2);                  //生成一个怪物召唤油烧位置
        }

        GameObject container = GameInterface.CreateOther(new Vector3(hengzuo, shuxia, -0.6f));
       
        // The count was incremented first, so the first spawn looks up round 1.
        string[] monster_key = FindCreateMonster(createMonsterCount);
        
        if (monster_key != null)        // 回合制地图
        {            
            GameObject go = GameInterface.AddHero(container, int.Parse(monster_key[1]), "monster");
            if (monster_key[2] == "0")
            {
                go.GetComponent<Node>().moveSpeed= 0;
                go.GetComponent<Node>().isFrozen = true;
                go.GetComponent<Node>().father.GetComponent<MoveForDirection>().speed = 0;
            }
            else
            {
                go.GetComponent<Node>().moveSpeed = float.Parse(monster_key[2]);
                go.GetComponent<Node>().father.GetComponent<MoveForDirection>().UpdateSpeed();
            }
        }
        else        // 非回合制地图
        {
            // count is drawn once in the initializer, and max + 1 makes the upper bound inclusive.
            // The defaults give 1 to 3 monsters, all in the same container.
            for (int count = GameInterface.rand.Next(mapMonsterInfo.monsterListMin, mapMonsterInfo.monsterListMax + 1), i = 0; i < count; i++)
            {
                GameInterface.AddHero(container, int.Parse(GetMonster().name), "monster");
            }
        }        
        mapMonsterInfo.monsterMax--;
    }

    private GameObject GetMonster()
    {
        int i = GameInterface.rand.Next(mapMonsterInfo.monster.Count);
        return mapMonsterInfo.monster[i];
    }

    /// <summary>
    /// 回合制地图查找地图需要召唤的怪物信息。
    /// </summary>
    /// <param name="id">回合数</param>
    /// <returns></returns>
    public string[] FindCreateMonster(int id)
    {
        // Returns the first entry whose leading number equals id. Every entry is split and parsed
        // again on each call.
        for (int i = 0; i < mapMonsterInfo.createMonster.Count; i++ )
        {
            string[] s = mapMonsterInfo.createMonster[i].Split(',');
            int key = int.Parse(s[0]);
            if (key == id)
            {
                return s;
            }
        }
        return null;
    }

    public void Update(float t)
    {
        updateTime += t;
        this.time += t;
        // time keeps growing between checks, so spawns land up to about 0.1 s late. After a spawn
        // it restarts from 0 rather than carrying the remainder.
        if (updateTime >= 0.1f)
        {
            updateTime = 0;
            if (!createOver)
            {
                return;
            }
            if (time >= createTime)
            {
                CreateMonster();
                time = 0;
            }
        }        
    }
}
