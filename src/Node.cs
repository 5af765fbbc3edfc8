/*
 * Runs one combat unit, either a member of the player's team or a monster. It holds the unit's
 * stats, and Start creates its child visuals: the hp bar, the red flash, the shadow and the slow
 * effect. Update keeps the z coordinate tied to y. Damage comes in three ways:
 * UpdateHp(GameObject), UpdateHp(int) and bullet triggers. Each one subtracts from hp, refreshes
 * the bar and flashes red. If hp drops to zero or below and father is set, the unit spawns a drop
 * or adds a kill, deactivates itself and removes itself from the father's MoveForDirection. Start
 * must run before AddHp or any damage call, because it sets hpMax, hps and fr.
 */
using UnityEngine;
using Common;

public class Node : MonoBehaviour
{
    //守护值
    public int defense = 0;
    //血量
    public int hp = 10;
    //攻击力
    public int attackPower = 0;
    //攻速
    public float attackSpeed = 1f;
    //移动速度
    public float moveSpeed = 2f;
    //父节点
    public GameObject father;
    //id
    public int id;
    //指定初始位置
    public bool isInitPos = true;
    //朝向
    public Vector3 forward;
    //动画对象
    private Animator animator;

    //召唤时间
    private float inittime = 1f;

    //图片
    private SpriteRenderer sprite;

    //场景管理
    private GameScene gameScene;

    //当前管理
    private MoveForDirection moveForDirection;

    //血条
    public GameObject hps;

    //血条管理
    public HpShow hpb;
    /// <summary>
    /// Heals by h and caps the result at hpMax, which is the hp the unit started with. Example:
    /// with a cap of 10, hp 4 plus AddHp(80) gives 84, which is clamped to 10. A negative h lowers
    /// hp but runs no death check.
    /// </summary>
    public void AddHp(int h)
    {
        hp += h;
        if (hp > hpMax)
        {
            hp = hpMax;
        }
        hps.GetComponent<HpShow>().SetHp();
    }
    //闪红
    private FlashRed fr;

    //无敌
    private bool invincible = false;

    //阴影

    private GameObject shadow;
    //是否主角
    public bool isPlayer = false;
    //最大血量
    private int hpMax;

    //减速效果
    private GameObject deceleration;

    //攻击类
    private AttackForMonster attackForMonster;

    /// <summary>
    /// SetForward reads this flag to pick the "stop" animation clips. SetFrozen changes it and adds
    /// or removes the effect object.
    /// </summary>
    public bool isFrozen = false;
    //*******************************************************************************
    //初始化
    void Start()
    {
        // Moves the unit to (100,100,0) first, so the hp bar, shadow and slow effect created below
        // are placed relative to that point.
        if (isInitPos)
        {
            this.gameObject.transform.position = new Vector3(100, 100, 0);
        }

        // The starting hp becomes the cap that AddHp enforces.
        hpMax = hp;
        animator = this.gameObject.GetComponent<Animator>();
        if (animator != null)
        {
            // This gives an animator speed of 0.6 (SetSpeed multiplies by 0.6).
            SetSpeed(1);
        }
        sprite = this.gameObject.GetComponent<SpriteRenderer>();

        gameScene = Camera.main.GetComponent<GameScene>();


        // With no father, moveForDirection stays null. Every death branch also needs father !=
        // null, so such a unit can fall to zero hp and stay active.
        if (father != null)
        {
            moveForDirection = father.GetComponent<MoveForDirection>();
        }


        attackForMonster = this.GetComponent<AttackForMonster>();

        // Creates the hp bar as a child, 0.2 above the unit at z -6. HpShow gets a back reference
        // so it can read hp.
        hps = Instantiate(Resources.Load("xuetiao")) as GameObject;
        hpb = hps.GetComponent<HpShow>();
        hpb.SetNode(this);
        hps.transform.parent = this.gameObject.transform;
        hps.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.2f, -6);

        //添加闪红脚本
        this.fr = this.gameObject.AddComponent<FlashRed>();
        // Sets the flash timings used by fr.Do() on every hit that gets through.
        this.fr.time = 0.1f;
        this.fr.flashTime = 0.5f;

        //阴影
        shadow = Instantiate(Resources.Load("yinyingPFB")) as GameObject;
        shadow.transform.parent = this.gameObject.transform;
        shadow.transform.position = this.gameObject.transform.position;
        // Sets the shadow slightly below the unit. Update then forces its z to 100 every frame.
        shadow.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y - 0.03f, -4f);


        deceleration = Instantiate(Resources.Load("怪物风_缠绕")) as GameObject;
        deceleration.transform.parent = this.gameObject.transform;
        deceleration.transform.position = this.gameObject.transform.position;
        // The slow effect starts transparent. Show and Hide change only its alpha, so the object
        // stays active the whole time.
        HideDeceleration();
    }

    /// <summary>
    /// 显示减速
    /// </summary>
    public void ShowDeceleration()
    {
        // Keeps the current rgb and sets a nonzero alpha, which makes the slow effect visible.
        deceleration.GetComponent<Renderer>().material.color = new Color(deceleration.GetComponent<Renderer>().material.color.r, deceleration.GetComponent<Renderer>().material.color.g, deceleration.GetComponent<Renderer>().material.color.b, 255);
    }
    /// <summary>
    /// 影藏
    /// </summary>
    public void HideDeceleration()
    {
        deceleration.GetComponent<Renderer>().material.color = new Color(deceleration.GetComponent<Renderer>().material.color.r, deceleration.GetComponent<Renderer>().material.color.g, deceleration.GetComponent<Renderer>().material.color.b, 0);
    }
    /// <summary>
    /// 死亡
    /// </summary>
    public void Dead()
    {
        // Only unlinks the unit from MoveForDirection. It does not change hp or deactivate the
        // object.
        if (moveForDirection != null)
        {
            moveForDirection.DelNode(this.gameObject);
        }
    }
    /// <summary>
    /// 动画速度
    /// </summary>
    /// <param name="speed"></param>
    public void SetSpeed(float speed)
    {
        if (animator != null)
        {
            // Example: SetSpeed(2) gives an animator speed of 1.2. Without an animator the call
            // does nothing.
            animator.speed = 0.6f * speed;
        }
    }
    void Update()
    {
        // Both branches set z to -y. For example, y 3 gives z -3 and y -2 gives z 2. At exactly y
        // 0 the z stays as it was.
        if (this.gameObject.transform.position.y > 0)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, -this.gameObject.transform.position.y);
        }
        else if (this.gameObject.transform.position.y < 0)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, Mathf.Abs(this.gameObject.transform.position.y));
        }

        // Pins the shadow to z 100 and keeps the slow effect 0.1 lower in z than the unit.
        shadow.transform.position = new Vector3(shadow.transform.position.x, shadow.transform.position.y, 100f);
        deceleration.transform.position = new Vector3(deceleration.transform.position.x, deceleration.transform.position.y, this.gameObject.transform.position.z - 0.1f);
    }
    /// <summary>
    /// 设置冰冻
    /// </summary>
    /// <param name="frozen"></param>
    public void SetFrozen(bool frozen)
    {
        // Does nothing when the state is unchanged, so repeated SetFrozen(true) calls do not stack
        // effect instances.
        if (isFrozen == frozen) return;
        isFrozen = frozen;
        if (isFrozen)
        {
            GameObject freezeEffect = Instantiate(Resources.Load("系统冰冻状态PFB")) as GameObject;
            freezeEffect.transform.parent = this.gameObject.transform;
            freezeEffect.transform.position = this.gameObject.transform.position;
        }
        else
        {
            // Finds the effect by the name Instantiate gives it, with the "(Clone)" suffix, and
            // destroys only the first match. The current animation is not switched here; a later
            // SetForward picks the plain or stop clip.
            Transform freezeEffect = this.gameObject.transform.Find("系统冰冻状态PFB(Clone)");
            if (freezeEffect != null)
            {
                Destroy(freezeEffect.gameObject);
            }
        }

    }


    /// <summary>
    /// 设置朝向
    /// </summary>
    public void SetForward(Vector3 f)
    {
        forward = f;
        // forward is stored even when there is no animator.
        if (animator == null) return;
        // x is tested first, so a diagonal such as (1,1,0) plays "right". A zero vector plays
        // nothing.
        if (f.x > 0)
        {
            if (!isFrozen) animator.Play("right");
            else animator.Play("rightstop");

        }
        else if (f.x < 0)
        {
            if (!isFrozen) animator.Play("left");
            else animator.Play("leftstop");
        }
        else if (f.y > 0)
        {
            if (!isFrozen) animator.Play("up");
            else animator.Play("upstop");
        }
        else if (f.y < 0)
        {
            if (!isFrozen) animator.Play("down");
            else animator.Play("downstop");
        }

    }
    /// <summary>
    /// 更改血量
    /// </summary>
    public int UpdateHp(GameObject go)
    {
        //如果在攻击
        if (attackForMonster != null)
        {
            // moveForDirection is dereferenced here, so a unit with AttackForMonster needs a
            // father that has MoveForDirection.
            if (attackForMonster.stopAttack && moveForDirection.isRun) return 0;
        }

        // Once hp is zero or below, later hits return 0, so the death block runs at most once per
        // unit.
        if (hp <= 0)
        {
            return 0;
        }

        // On this path only units flagged isPlayer take damage; all others return 0. Unlike the
        // other two paths, this one neither spends Global.freeMove nor removes the shield effect.
        if (!isPlayer)
        {
            return 0;
        }

        if (go == null)
        {
            return 0;
        }

        if (go.GetComponent<Node>() == null)
        {
            return 0;
        }

        //计算攻击力
        int real = go.GetComponent<Node>().attackPower - defense;
        if (real < 0) real = 0;

        //扣血
        hp -= real;
        hps.GetComponent<HpShow>().SetHp();
        //闪红
        fr.Do();
        //死亡判断
        if (hp <= 0 && father != null)
        {
            if (this.gameObject.transform.tag.Equals("monster"))
            {
                gameScene.CreateItem(this.gameObject.transform.position);
                GameInterface.GetSceneUI().SetKillCount(++Global.killCount);
            }
            else if (this.gameObject.transform.tag.Equals("player"))
            {
                gameScene.heroDropManager.AddDropItem(int.Parse(name.Split('(')[0]));
            }
            // The object is deactivated before DelNode removes it from the team.
            this.gameObject.SetActive(false);
            if (moveForDirection != null)
            {
                moveForDirection.DelNode(this.gameObject);
            }
            else
            {
                Debug.Log("moveForDirection为空");
            }

        }

        return real;

    }

    /// <summary>
    /// 更改血量
    /// </summary>
    public void UpdateHp(int power)
    {
        if (attackForMonster != null)
        {
            if (attackForMonster.stopAttack && moveForDirection.isRun) return;
        }

        if (hp <= 0)
        {
            return;
        }

        // Global.freeMove is a counter shared by all units. Each point absorbs one whole hit and
        // is then spent. Protection adds one point per pickup.
        if (Global.freeMove > 0)
        {
            Global.freeMove--;
            return;
        }


        // Any hit that gets through removes the shield visual that Protection attaches.
        Transform shieldEffect = this.gameObject.transform.Find("系统加防状态PFB(Clone)");
        if (shieldEffect != null)
        {
            Destroy(shieldEffect.gameObject);
        }


        //计算攻击力
        int real = power;
        // On this path power is used as given, with no defense subtracted. Only negative values
        // are raised to 0.
        if (real < 0) real = 0;

        //扣血
        hp -= real;
        hps.GetComponent<HpShow>().SetHp();
        //闪红
        fr.Do();
        //死亡判断
        if (hp <= 0 && father != null)
        {
            if (this.gameObject.transform.tag.Equals("monster"))
            {
                gameScene.CreateItem(this.gameObject.transform.position);
                GameInterface.GetSceneUI().SetKillCount(++Global.killCount);
            }
            else if (this.gameObject.transform.tag.Equals("player"))
            {
                gameScene.heroDropManager.AddDropItem(int.Parse(name.Split('(')[0]));
            }
            this.gameObject.SetActive(false);
            if (moveForDirection != null)
            {
                moveForDirection.DelNode(this.gameObject);
            }
            else
            {
                Debug.Log("moveForDirection为空");
            }

        }

    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        //如果在攻击
        if (attackForMonster != null)
        {
            if (attackForMonster.stopAttack && moveForDirection.isRun) return;
        }

        if (hp <= 0)
        {
            return;
        }

        if (!isPlayer)
        {
            return;
        }

        if (other == null)
        {
            return;
        }

        // Only colliders that carry a Bullet with a controller set can hurt the unit. The
        // controller is used as the attacker.
        Bullet bullet = other.GetComponent<Bullet>();
        if (bullet == null)
        {
            return;
        }
        //攻击对象
        GameObject attacker = bullet.controller;
        if (attacker == null)
        {
            return;
        }

        // Damage applies only when the collider is tagged "bullet" and its controller's tag
        // differs from this unit's tag, so units with the same tag never hurt each other.
        if (other.tag.Equals("bullet") && !attacker.tag.Equals(this.gameObject.transform.tag))
        {

            if (Global.freeMove > 0)
            {
                Global.freeMove--;
                return;
            }

            Transform shieldEffect = this.gameObject.transform.Find("系统加防状态PFB(Clone)");
            if (shieldEffect != null)
            {
                Destroy(shieldEffect.gameObject);
            }

            //计算攻击力
            int real = attacker.GetComponent<Node>().attackPower - defense;
            if (real < 0) real = 0;

            //扣血
            hp -= real;
            hps.GetComponent<HpShow>().SetHp();
            //闪红
            fr.Do();
            //死亡判断
            if (hp <= 0 && father != null)
            {
                if (this.gameObject.transform.tag.Equals("monster"))
                {
                    gameScene.CreateItem(this.gameObject.transform.position);
                    GameInterface.GetSceneUI().SetKillCount(++Global.killCount);
                }
                else if (this.gameObject.transform.tag.Equals("player"))
                {
                    gameScene.heroDropManager.AddDropItem(int.Parse(name.Split('(')[0]));
                }
                this.gameObject.SetActive(false);
                if (moveForDirection != null)
                {
                    moveForDirection.DelNode(this.gameObject);
                }
                else
                {
                    Debug.Log("moveForDirection为空");
                }

            }

        }

    }
}
