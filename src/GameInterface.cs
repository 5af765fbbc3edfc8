/*
 * Static helpers that build characters from a head object carrying MoveForDirection plus node
 * objects loaded from Resources by hero id. Player and enemy builds differ in control component,
 * node placement, stat scaling and attack component. The player's MoveForDirection is kept
 * statically for other scripts. The class also provides a shared Random, angle and direction math,
 * hero id lookup by star level, and a dialog helper that allows one dialog at a time.
 */
using UnityEngine;
using System;




public class GameInterface {


    public static System.Random rand = new System.Random();

    /// <summary>
    /// Set by CreateSelf and read elsewhere, for example by Flicker, to reach the player's nodes.
    /// </summary>
    public static MoveForDirection player = null;


    // 创建主角
    public static GameObject CreateSelf(Vector3 position)
    {

        GameObject head = CreateHead(position);
        head.AddComponent<MoveControl>();
        player = head.GetComponent<MoveForDirection>();
    
        player.isPlayer = true;
        head.name = "Player";
        return head;
    }




    // 创建其他人
    public static GameObject CreateOther(Vector3 position)
    {
        GameObject head = CreateHead(position);
        head.AddComponent<AIMoveControl>();
        head.AddComponent<Flicker>();
        return head;
    }
    




    // 创建一个增加node
    public static GameObject CreateNode(GameObject head,int heroID,string tag)
    {
        // 获得最大星级的英雄
        heroID = GetHeroID(heroID);

        GameObject node;
        BoxCollider2D bc;
        if (tag.Equals("player"))
        {
            node = UnityEngine.Object.Instantiate(Resources.Load(heroID.ToString())) as GameObject;
            // Player nodes are moved to (100, 100, 0) before AddNode, while enemy nodes keep their
            // prefab position.
            node.transform.position = new Vector3(100f, 100f, 0f);
            bc = node.AddComponent<BoxCollider2D>();
            bc.isTrigger = true;

            head.GetComponent<MoveForDirection>().AddNode(node);
            // The scene UI receives the new node count after each player node is added.
            GetSceneUI().SetZuDui(head.GetComponent<MoveForDirection>().nodes.Count);
        }
        else
        {
            node = UnityEngine.Object.Instantiate(Resources.Load(heroID.ToString())) as GameObject;
            bc = node.AddComponent<BoxCollider2D>();
            bc.isTrigger = true;
            SetMonsterNodeForMapLevel(node);
            head.GetComponent<MoveForDirection>().AddNode(node);
        }
        return node;
    }

    /// <summary>
    /// 根据level来调整node的数据
    /// </summary>
    /// <param name="node"></param>
    public static void SetMonsterNodeForMapLevel(GameObject node)
    {
        // Integer division groups maps in sixes, and f = level * 0.5 + 0.5. Maps 0-5 halve stats,
        // 6-11 keep them and 12-17 raise them by half; for example, attack 20 becomes 30.
        int level = Global.currentMapLevel / 6;

        float f = level * 0.5f + 0.5f;

        Node n = node.GetComponent<Node>();
        n.attackPower = (int)(f * n.attackPower);
        n.hp = (int)(f * n.hp);
        n.defense = (int)(f * n.defense);

        // moveSpeed is replaced by f capped at 1 rather than scaled, so early maps give 0.5 and
        // later ones 1.
        if(f > 1)
        {
            f = 1;
        }

        n.moveSpeed = f;
    }




    static SceneUI sceneUI = null;
    /// <summary>
    /// 得到SceneUI
    /// </summary>
    /// <returns></returns>
    public static SceneUI GetSceneUI()
    {
        // Looked up once under the main camera by the child name backSceneUI, then reused from the
        // static field.
        if(sceneUI == null)
        {
            sceneUI = Camera.main.transform.Find("backSceneUI").GetComponent<SceneUI>();
        }
        return sceneUI;
    }




    // 添加英雄
    public static GameObject AddHero(GameObject head,int heroID,string tag)
    {
        GameObject go = CreateNode(head, heroID,tag);

        go.transform.tag = tag;

        if (tag.Equals("player"))
        {

            if (Global.buyHP)
            {
                // Adds a quarter of hp, truncated, so 37 becomes 37 + 9 = 46.
                go.GetComponent<Node>().hp = go.GetComponent<Node>().hp + (int)(go.GetComponent<Node>().hp * 0.25f);
            }


            go.AddComponent<AttackForPlayer>();
        }
        else
        {
            go.AddComponent<AttackForMonster>();
        }


        go.GetComponent<Node>().isPlayer = true;

        return go;
    }


    


    // 创建头
    private static GameObject CreateHead(Vector3 position)
    {

        GameObject head = new GameObject();
        head.transform.position = position;
        head.AddComponent<MoveForDirection>();

        return head;

    }
    /// <summary>
    /// 得到坐标与（1,0）的角度
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static float GetAngle(Vector3 pos)
    {
        // Approximates the angle in degrees, counterclockwise from +x in the range 0-360, using 45
        // times the ratio of the smaller to the larger coordinate within each 45-degree slice. For
        // example, (2,1) gives 22.5 where the true angle is about 26.6, and (1,2) gives 67.5. The
        // positive x axis and the origin match no branch and return 0.
        if (pos.x >= 0 && pos.y > 0)// 第一象限
        {
            if (pos.x > pos.y)
            {
                return pos.y / pos.x * 45f;
            }
            else if (pos.x == pos.y)
            {
                return 45f;
            }
            else
            {
                return 45f - (pos.x / pos.y) * 45f + 45f;
            }
        }
        else if (pos.x < 0 && pos.y >= 0)// 第二象限
        {
            if (Mathf.Abs(pos.x) > pos.y)
            {
                return 180f - pos.y / Mathf.Abs(pos.x) * 45f;
            }
            else if (Mathf.Abs(pos.x) == pos.y)
            {
                return 135f;
            }
            else
            {
                return (Mathf.Abs(pos.x) / pos.y) * 45f + 90f;
            }
        }
        else if (pos.x <= 0 && pos.y < 0)// 第三象限
        {


            if (Mathf.Abs(pos.x) > Mathf.Abs(pos.y))
            {
                return Mathf.Abs(pos.y) / Mathf.Abs(pos.x) * 45f + 180;
            }
            else if (Mathf.Abs(pos.x) == Mathf.Abs(pos.y))
            {
                return 225f;
            }
            else
            {
                return 270f - (Mathf.Abs(pos.x) / Mathf.Abs(pos.y)) * 45f;
            }
        }
        else if (pos.x > 0 && pos.y < 0)// 第四象限
        {

            if (pos.x > Mathf.Abs(pos.y))
            {
                return 360f - Mathf.Abs(pos.y) / pos.x * 45f;
            }
            else if (pos.x == Mathf.Abs(pos.y))
            {
                return 315f;
            }
            else
            {
                return (pos.x / Mathf.Abs(pos.y)) * 45f + 270f;
            }
        }
        else
            return 0f;
    }

  


    /// <summary>
    /// 获得移动的方向
    /// </summary>
    /// <param name="v"></param>
    /// <returns></returns>
    public static DirectionType GetForward(Vector3 v)
    {
        // The sign of x wins over y: positive x maps to Left and negative to Right. y decides only
        // when x is exactly 0, and the zero vector gives None.
        if (v.x > 0)
        {
            return DirectionType.Left;
        }
        else if (v.x < 0)
        {
            return DirectionType.Right;
        }
        else if (v.y > 0)
        {
            return DirectionType.Up;
        }
        else if (v.y < 0)
        {
            return DirectionType.Down;
        }
        else
            return DirectionType.None;
    }



    // 得到id的最大星级的英雄
    public static int GetHeroID(int id)
    {

        for (int i = 0; i < Global.playerData.herosList.Count; i++)
        {
            if (Global.playerData.herosList[i].id == id)
            {
                // Tries the owned star level down to 0, loading the prefab named id + star * 100.
                // For example, id 1101 at star 2 tries 1301, 1201, then 1101. An unowned id, or
                // one with no such prefab, is returned unchanged.
                for (int j = Global.playerData.herosList[i].starLevel; j >= 0; j--)
                {
                    int starredId = id + j * 100;
                    UnityEngine.Object o = Resources.Load(starredId.ToString());
                    if (o != null)
                    {
                        return starredId;
                    }
                }
                break;
            }
        }
        return id;
    }

    /// <summary>
    /// 获得id的最初始形态,不管星级
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetHeroBaseID(int id)
    {
        // The id needs at least three digits for the index below.
        string idText = id.ToString();
        // Reads the hundreds digit as the star, e.g. 1203 with star 2 gives 1103.
        int star = int.Parse(idText[idText.Length - 3].ToString());
        return id - (star - 1) * 100;
    }

    // 显示一个对话框
    public static void ShowDialog(string txt, Dialog.ClickOk ok, Dialog.ClickCancel cancel,bool b = false,float z = -2f)
    {
        // Instantiate names the copy Dialog(Clone) and it is parented to the main camera below, so
        // a call while one exists returns at once and its callbacks never run.
        if (Camera.main.transform.Find("Dialog(Clone)") != null)
        {
            return;
        }
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Dialog")) as GameObject;
        Dialog dialog = go.GetComponent<Dialog>();
        if (b)
        {
            dialog.HideCancel();
        }
        dialog.SetText(txt);
        dialog.SetMessage(ok, cancel);
        go.transform.parent = Camera.main.transform;
        // z comes from the caller; FPS passes camera z + 2, and the default is -2.
        go.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y,z);
    }
}
