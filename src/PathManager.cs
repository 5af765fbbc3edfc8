using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 路径移动管理
/// </summary>
public class PathManager
{
    //路径头
    public PathPoint head;
    //记录第二个点
    public PathPoint second;
    /// <summary>
    /// Slot 0 is the player's own position. Slot i is i * moveSpacing back along the trail.
    /// </summary>
    public List<PointInfo> pointInfos = new List<PointInfo>();
    public GameObject player;
    //主角的移动速度 与 节点的间距  要保证 主角的移动速度 不大于 节点距离 不然master会移动过快 越过节点
    public float moveSpacing = 0.3f;

    public PathManager(GameObject g)
    {
        player = g;
        head = GetPathPoint();

    }

    /// <summary>
    /// 获取路径点
    /// </summary>
    /// <returns></returns>
    private PathPoint GetPathPoint()
    {
        return new PathPoint(player.transform.forward, player.transform.position);
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveSign()
    {
        // Saved points link newest to oldest. head is always the live player position, pointing at
        // the newest saved point.
        if (second == null)
        {
            second = GetPathPoint();
        }
        else
        {
            PathPoint newPoint = GetPathPoint();
            newPoint.father = second;
            second = newPoint;
        }
        head.father = second;

    }

    /// <summary>
    /// 获取位置
    /// </summary>
    /// <param name="amount"></param>
    public void GetPosition(int amount)
    {
        // head is rebuilt from the player on every call, so positions are measured from where the
        // player is now, e.g. amount 3 gives 0, 0.3 and 0.6 back.
        head = GetPathPoint();
        head.father = second;
        pointInfos.Clear();
        for (int i = 0; i < amount; i++)
        {
            pointInfos.Add(head.GetPosition(i * moveSpacing));
        }

    }
}
