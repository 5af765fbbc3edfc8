/*
 * Shows a Node's health as a bar that appears on each update and hides again after three seconds.
 * SetNode stores the node's hp at that moment as the maximum. Each SetHp call redraws the bar with
 * current hp over that maximum, makes the two child sprites visible and restarts the timer. Update
 * hides the sprites once three seconds pass without another SetHp. SetNode must come before SetHp,
 * because GetHp reads node and hpMax.
 */
using UnityEngine;

public class HpShow : MonoBehaviour {

    public Node node;
    HpBar hpBar;
    int hpMax;
    bool isUpdate;
    float time;
    float alpha = 255f;
    /// <summary>
    /// Hides both sprites at start, so no bar is visible until the first SetHp; hpBar is looked up
    /// once here and used by every later SetHp.
    /// </summary>
    void Start()
    {
        SetAlpha(0);
        hpBar = this.gameObject.GetComponentInChildren<HpBar>();
    }
    /// <summary>
    /// The hp at this call counts as a full bar. A node with 80 hp here shows a full bar at 80 and
    /// half a bar at 40.
    /// </summary>
    public void SetNode(Node n)
    {
        node = n;
        InitHp();
    }
    public void SetHp()
    {
        hpBar.SetBar(GetHp());
        SetAlpha(255f);
        isUpdate = true;
        time = 0;
    }
	void Update () {
        
        if (isUpdate)
        {
            time += Time.deltaTime;
            // SetHp puts time back to 0, so each update restarts the full three seconds.
            if (time >= 3f)
            {
                SetAlpha(0);
                alpha = 255f;
                time = 0;
                isUpdate = false;
            }
        }
    }
    /// <summary>
    /// Children 0 and 1 must both exist and carry renderers. Only the alpha of each material colour
    /// is replaced; red, green and blue are read back and kept.
    /// </summary>
    void SetAlpha(float a)
    {
        Transform t = this.gameObject.transform.GetChild(0);//Top
        Transform t2 = this.gameObject.transform.GetChild(1);//Bottom

        //修改层级
        t.GetComponent<SpriteRenderer>().sortingOrder = 1000;
        t2.GetComponent<SpriteRenderer>().sortingOrder = 1000;
        //修改透明度
        t.gameObject.GetComponent<Renderer>().material.color = new Color(t.gameObject.GetComponent<Renderer>().material.color.r, t.gameObject.GetComponent<Renderer>().material.color.g, t.gameObject.GetComponent<Renderer>().material.color.b, a);
        t2.gameObject.GetComponent<Renderer>().material.color = new Color(t2.gameObject.GetComponent<Renderer>().material.color.r, t2.gameObject.GetComponent<Renderer>().material.color.g, t2.gameObject.GetComponent<Renderer>().material.color.b, a);
    }
    float GetHp()
    {
        // Dead or overkilled nodes give 0, so the bar never gets a negative ratio. Otherwise, for
        // example, 30 hp of 120 gives 0.25.
        if (node.hp <= 0)
        {
            return 0;
        }
        return (float)node.hp / hpMax;
    }
    void InitHp()
    {
        hpMax = node.hp;
    }
}
