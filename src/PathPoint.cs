/*
 * PathPoint objects link backward through father into a trail of recorded positions and facings.
 * GetPosition walks from the head toward older points to find the spot a given distance back along
 * the trail. PointInfo is the returned pair of facing and position.
 */
using UnityEngine;

/// <summary>
/// 点信息
/// </summary>
public class PointInfo
{
    //朝向
    public Vector3 forward;
    //点
    public Vector3 point;

}

/// <summary>
/// 路径点
/// </summary>
public class PathPoint
{
    //父节点
    public PathPoint father;

    //点信息
    public PointInfo pointInfo = new PointInfo();

    public float spacingForHead = 0;
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="f"></param>
    /// <param name="p"></param>
    public PathPoint(Vector3 f, Vector3 p)
    {
        pointInfo.forward = f;
        pointInfo.point = p;
    }
    /// <summary>
    /// 获取坐标点
    /// </summary>
    /// <returns></returns>
    public PointInfo GetPosition(float spacing)
    {

        PointInfo info = new PointInfo();
        // The oldest point extrapolates straight back along its own forward. Example: point (5,0)
        // with forward (1,0,0) and spacing 2 gives (3,0).
        if (father == null)
        {
            info.point = this.pointInfo.point - pointInfo.forward * spacing;
            info.forward = pointInfo.forward;
            return info;
        }
        // Uses x/y distance to the older point. If the spacing fits inside this segment, the point
        // is offset along this point's forward. If not, the search recurses with the leftover: a
        // segment of 1.5 and spacing 2 calls father.GetPosition(0.5).
        spacingForHead = this.GetSpacing(father);
        if (spacingForHead >= spacing)
        {
            info.point = this.pointInfo.point - pointInfo.forward * spacing;
            info.forward = pointInfo.forward;
            return info;
        }
        else
        {
            return father.GetPosition(spacing - spacingForHead);
        }
    }
    /// <summary>
    /// 计算距离
    /// </summary>
    /// <returns></returns>
    public float GetSpacing(Vector3 end)
    {
        return Vector2.Distance(this.pointInfo.point, end);
    }

    /// <summary>
    /// 计算距离
    /// </summary>
    /// <returns></returns>
    public float GetSpacing(PathPoint end)
    {
        if (end == null)
        {
            return 0;
        }
        else
        {
            return Vector2.Distance(this.pointInfo.point, end.pointInfo.point);
        }

    }
}
