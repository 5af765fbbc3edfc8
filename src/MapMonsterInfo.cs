/*
 * Holds the per-map spawn settings that MonsterFactory reads: spawn area, monster prefabs,
 * remaining spawn count, group-size range, interval and scripted entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 地图上的出生怪物信息
/// </summary>
public class MapMonsterInfo : MonoBehaviour
{
    public int mapWidth = 7;       // 地图的宽度
    public int mapHeight = 7;      // 地图的高度
    public List<GameObject> monster = new List<GameObject>();       // 进入地图怪物的信息
    public List<GameObject> item = new List<GameObject>();              // 掉落道具的信息
    public int monsterMax = 10;         // 地图上怪物的总数量
    public int monsterListMin = 1;       // 随机生成怪物的下限
    public int monsterListMax = 3;      // 随机生成怪物的上限
    public float createMonsterTime = 3;    // 当前地图生成怪物的间隔时间
    public string nextMapName = string.Empty;                // 要进入的地图的名字

    /// <summary>
    /// Each entry is comma-separated as round number, monster id and speed, and a speed of "0"
    /// spawns the monster frozen.
    /// </summary>
    public List<string> createMonster = new List<string>();     // 地图需要生成怪的信息

    void Start()
    {
    }
}
