/*
 * Moves a chain of nodes. This object travels along transform.forward at speed, and each node is
 * placed on a point computed by PathManager. SetDirection accepts only 90-degree turns and records
 * a turn point for each accepted one. AddNode and DelNode keep node ids and the averaged speed
 * current. Removing the node with id 1 destroys the whole chain.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 移动类
/// </summary>
public class MoveForDirection : MonoBehaviour
{
    private Map map;    // 地图大小
    private DirectionType direction;    // 当前的移动方向

    public bool isDeceleration;
    public bool isPlayer;
    public float speed = 2;             // 当前移动的速度
    public bool isRun = true;           // 是否立刻运行
    private PathManager pathManager;    // 路线管理类
    public List<GameObject> nodes = new List<GameObject>();   // 其他节点集合

    void Start()
    {      
        // forward is set directly because SetDirection ignores a request equal to the current
        // direction, so the call below may do nothing.
        this.gameObject.transform.forward = new Vector3(0, 1, 0);
        // pathManager must exist before SetDirection, which calls its SaveSign.
        pathManager = new PathManager(this.gameObject);
        SetDirection(DirectionType.Up);
    }

    void Awake()
    {
        
    }

    public void UpdateSpeed()
    {
        // speed is the mean of the nodes' moveSpeed. For example, nodes at 2 and 4 give 3, and a
        // player chain with Global.buySpeed gets 25% more, which is 3.75.
        float totalSpeed = 0;
        for (int i = 0; i < nodes.Count; i++)
        {
            Node n = nodes[i].GetComponent<Node>();
            totalSpeed += n.moveSpeed;
        }
        speed = totalSpeed / nodes.Count;

        if (Global.buySpeed)
        {
            if (this.isPlayer)
            {
                speed += speed * 0.25f;
            }            
        }
    }

    /// <summary>
    /// 添加一个其他节点
    /// </summary>
    /// <param name="node">一个需要添加的节点</param>
    public void AddNode(GameObject node)
    {
        // Existing nodes are renumbered 1 to Count in list order before the new node gets Count +
        // 1, so the first node holds id 1.
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].GetComponent<Node>().id = i + 1;
        }
        Node t = node.GetComponent<Node>();
        t.father = this.gameObject;
        t.id = nodes.Count + 1;       
        nodes.Add(node);
        UpdateSpeed();
    }

    /// <summary>
    /// 删除一个其他节点类
    /// </summary>
    /// <param name="node"></param>
    public void DelNode(GameObject node)
    {
        GameObject die = GameObject.Instantiate(Resources.Load("系统单位死亡")) as GameObject;
        die.transform.position = node.transform.position;
        TimerClear t = die.AddComponent<TimerClear>();
        t.time = 2f;

        // count is read before the list is cleared, so killing a head with three followers (count
        // 4) adds 3 kills.
        int count = nodes.Count;
        
        // Losing id 1 destroys every node and this object. Any other node is removed alone and
        // speed is re-averaged.
        if (node.GetComponent<Node>().id == 1)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].GetComponent<BoxCollider2D>().isTrigger = false;                
                Destroy(nodes[i].gameObject);
            }
            nodes.Clear();            
            Destroy(this.gameObject);
            if (node.tag == "monster")
            {
                GameInterface.GetSceneUI().SetKillCount(Global.killCount += (count - 1));
                Camera.main.GetComponent<GameScene>().DeadMonster();
            }            
        }
        else
        {
            // Remaining nodes keep their ids until the next AddNode renumbers them.
            node.GetComponent<BoxCollider2D>().isTrigger = false;

            nodes.Remove(node);
            Destroy(node);

            UpdateSpeed();            
        }
        if (node.tag.Equals("player"))
        {
            GameInterface.GetSceneUI().SetZuDui(GameInterface.player.gameObject.GetComponent<MoveForDirection>().nodes.Count);
        }
    }

    void Update()
    {
        if (isRun)
        {
            // forward is a unit vector, so speed is in units per second.
            this.gameObject.transform.position += this.gameObject.transform.forward * (Time.deltaTime * speed);
        }
        else
        {
            return;
        }
        
        if (this.nodes == null||nodes.Count == 0)
        {
            return;
        }

        // GetPosition is given the node count before pointInfos is read by node index.
        pathManager.GetPosition(nodes.Count);
        for (int i = 0; i < nodes.Count; i++)
        {
            nodes[i].transform.position = pathManager.pointInfos[i].point;
            nodes[i].GetComponent<Node>().SetForward(pathManager.pointInfos[i].forward);
        }
    }

    public void Run()
    {
        this.isRun = true;
    }

    public void Stop()
    {
        this.isRun = false;
    }

    /// <summary>
    /// 更改移动方向向上
    /// </summary>
    public void Up()
    {
        this.SetDirection(DirectionType.Up);
    }

    /// <summary>
    /// 更改移动方向向下
    /// </summary>
    public void Down()
    {
        this.SetDirection(DirectionType.Down);
    }

    /// <summary>
    /// 更改移动方向向左
    /// </summary>
    public void Left()
    {
        this.SetDirection(DirectionType.Left);
    }

    /// <summary>
    /// 更改移动方向向右
    /// </summary>
    public void Right()
    {
        this.SetDirection(DirectionType.Right);
    }

    private bool IsSetDirection(DirectionType direction)
    {
        // Rejects the current direction and its opposite. For example, while moving Up, Down is
        // ignored but Left is accepted.
        if (direction == this.direction)
        {
            return false;
        }

        switch (this.direction)
        {
            case DirectionType.Up:
                if (direction == DirectionType.Down)
                {
                    return false;
                }
                break;
            case DirectionType.Down:
                if (direction == DirectionType.Up)
                {
                    return false;
                }
                break;
            case DirectionType.Left:
                if (direction == DirectionType.Right)
                {
                    return false;
                }
                break;
            case DirectionType.Right:
                if (direction == DirectionType.Left)
                {
                    return false;
                }
                break;
        }

        // Only an accepted change stores the direction and calls SaveSign, and SetDirection then
        // updates forward.
        this.direction = direction;
        pathManager.SaveSign();
        return true;
    }

    public void SetDirection(DirectionType direction)
    {
        if (!IsSetDirection(direction))
        {
            return;
        }

        switch (direction)
        {
            case DirectionType.Up:
                this.gameObject.transform.forward = new Vector3(0, 1, 0);
                break;
            case DirectionType.Down:
                this.gameObject.transform.forward = new Vector3(0, -1, 0);
                break;
            case DirectionType.Left:
                this.gameObject.transform.forward = new Vector3(-1, 0, 0);
                break;
            case DirectionType.Right:
                this.gameObject.transform.forward = new Vector3(1, 0, 0);
                break;
        }        
    }
}
