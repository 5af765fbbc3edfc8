/*
 * MeshText writes one string to two TextMesh objects. SceneUI finds its Number displays and the
 * progress sprite by fixed child paths in Awake, then exposes setters for team size, kills, coins
 * and the progress bar.
 */
using UnityEngine;


/// <summary>
/// 文字
/// </summary>
public class MeshText
{
    private TextMesh textUp;
    private TextMesh textDown;

    public MeshText(TextMesh up, TextMesh down)
    {
        textUp = up;
        textDown = down;
    }

    public void SetText(string name)
    {
        textUp.text = name;
        textDown.text = name;
    }
}
/// <summary>
/// 场景UI
/// </summary>
public class SceneUI : MonoBehaviour
{

    Number zudui1;
    Number zudui2;

    Number shadi;
    Number money;

    //场景人数进度条
    SpriteRenderer changjingrenshujindutiao;
    void Awake()
    {
        // Each path must exist under this object, or Awake throws.
        zudui1 = this.gameObject.transform.Find("duiwushangxian").Find("NumberThree1").GetComponent<Number>();
        zudui2 = this.gameObject.transform.Find("duiwushangxian").Find("NumberThree2").GetComponent<Number>();
        shadi = this.gameObject.transform.Find("shadishu").Find("NumberOne").GetComponent<Number>();
        money = this.gameObject.transform.Find("zhuanshishu").Find("NumberTwo").GetComponent<Number>();
        changjingrenshujindutiao = this.gameObject.transform.Find("youxijindu").Find("7_1_0").GetComponent<SpriteRenderer>();
    }

    public void SetZuDui(int count)
    {
        zudui1.Set(count.ToString());
        // The second team display always shows "8", whatever count is.
        zudui2.Set("8");
    }

    public void SetKillCount(int count)
    {
        shadi.Set(count.ToString());
    }

    public void SetCoinCount(int count)
    {
        money.Set(count.ToString());
    }

    public void SetHumanCount(float f)
    {
        // The bar's width follows f through the x scale. The two-argument constructor sets the z
        // scale to 0.
        changjingrenshujindutiao.transform.localScale = new Vector3(f, 1);
    }

}
