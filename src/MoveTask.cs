/*
 * Holds one pending turn: a point and the direction to take there. RunTask turns the mover and
 * returns true when it is on the point, within 0.05 units of it, or has started moving away from
 * it. In the last two cases the mover is snapped onto the point first.
 */
using UnityEngine;

/// <summary>
/// 任务管理类。
/// 本质上是记录当前物体移动到某一个点后，需要切换方向。
/// </summary>
public class MoveTask
{    
    /// <summary>
    /// 需要切换方向的目标点
    /// </summary>
    Vector3 targetPosition = new Vector3();
    /// <summary>
    /// 移动状态切换时的方向信息
    /// </summary>
    DirectionType direction;

    //这是自己设置的一个距离变量
    private float targetDistance = -1;

    /// <summary>
    /// 移动任务结构
    /// </summary>
    /// <param name="target">切换方向时的位置点</param>
    /// <param name="d">切换方向</param>
    public MoveTask(Vector3 target, DirectionType d)
    {
        this.targetPosition = target;
        this.direction = d;
    }

    /// <summary>
    /// 执行移动方向的切换操作。
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    public bool RunTask(MoveForDirection player)
    {
        // Already on the turn point: turn there.
        if (player.transform.position == this.targetPosition)
        {
            player.SetDirection(direction);
            return true;
        }

        if (IsArrival(player.transform.position, this.targetPosition) || Vector2.Distance(player.transform.position, targetPosition) < 0.05)
        {
            player.transform.position = this.targetPosition;
            player.SetDirection(direction);            
            return true;
        }
        return false;
    }

    private bool IsArrival(Vector3 player, Vector3 target)
    {
        // The -1 start makes the first call record the current distance. Each later distance that
        // is not larger replaces it, and a larger one counts as passing the point. For example,
        // 0.3, 0.1 then 0.12 reports arrival on the third call.
        if (targetDistance < 0)
        {
            targetDistance = Vector3.Distance(player, target);
        }

        if (targetDistance < Vector2.Distance(player, target))
        {
            return true;
        }
        else
        {
            targetDistance = Vector2.Distance(player, target);                      
            return false;
        }
    }
}
