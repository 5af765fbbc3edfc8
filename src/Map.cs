/*
 * Builds the grass floor from Plane primitives. InitMap starts at mapCenter heading up, and
 * CreateMapBrick then lays one brick per call. It turns toward the side given by GetCurrentLeft
 * when that cell 10 units away is empty, and otherwise goes straight, until mapBrick bricks exist.
 * FindBrick tests occupancy by exact position.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 地图总类
/// </summary>
public class Map
{
    public int mapBrick = 121;          // 地图上格子的总数
    public List<GameObject> bricks = new List<GameObject>();    // 格子的集合
    public float border = 3.75f;        // 地图两边的宽度，石头生成的范围到地图边框的距离
    public Vector3 mapCenter = new Vector3(0, 0, 0);        // 地图的中心点

    /// <summary>
    /// 初始化地图格子。
    /// </summary>
    public void InitMap()
    {
        CreateMapBrick(mapCenter, new Vector3(0, 1, 0));
    }

    /// <summary>
    /// 获取位于当前运动方向左侧的法向量。
    /// </summary>
    /// <param name="forward"></param>
    /// <returns></returns>
    private Vector3 GetCurrentLeft(Vector3 forward)
    {
        // Only exact axis vectors match. Each one maps to the next clockwise with +y up: up to +x,
        // +x to down, down to -x, and -x to up.
        if (forward.x == 0 && forward.y == 1)
        {
            return new Vector3(1, 0, 0);
        }
        else if (forward.x == 1 && forward.y == 0)
        {
            return new Vector3(0, -1, 0);
        }
        else if (forward.x == 0 && forward.y == -1)
        {
            return new Vector3(-1, 0, 0);
        }
        else if (forward.x == -1 && forward.y == 0)
        {
            return new Vector3(0, 1, 0);
        }

        return new Vector3();       // 这个放到这里是为了能够避免编译器报错。永远不会进这个分支。        
    }

    /// <summary>
    /// 创建一个格子。
    /// </summary>
    /// <param name="position">格子位置</param>
    private void CreateMapBrick(Vector3 position)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Plane);
        go.transform.position = position;
        // Turning 270 degrees about x points the Plane's normal along -z, toward the camera that
        // MoveControl places at z -5.
        go.transform.Rotate(new Vector3(270, 0, 0));
        go.GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load("caoping") as Texture);
        bricks.Add(go);
    }   

    private void CreateMapBrick(Vector3 position, Vector3 forward)
    {
        if (bricks.Count == mapBrick)
        {
            return;
        }
        CreateMapBrick(position);

        Vector3 currentLeft = GetCurrentLeft(forward);
        // Trace from (0,0) heading up: the next bricks are (10,0) heading +x, (10,-10) heading
        // down, and (0,-10) heading -x. There the side cell (0,0) is taken, so it goes straight to
        // (-10,-10). 121 bricks fill an 11 by 11 square from -50 to 50 on each axis.
        Vector3 nextPosition = position + currentLeft * 10;
        if (FindBrick(nextPosition) == null)
        {
            CreateMapBrick(nextPosition, currentLeft);
        }
        else
        {
            CreateMapBrick(position + forward * 10, forward);
        }  
    }

    private GameObject FindBrick(Vector3 position)
    {
        for (int i = 0; i < bricks.Count; i++)
        {
            if (bricks[i].transform.position == position)
            {
                return bricks[i];
            }
        }
        return null;
    }
}
