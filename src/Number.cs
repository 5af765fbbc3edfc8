/*
 * Shows a number made of digit sprites. numberList holds ten prefabs, where index equals digit
 * value; each one is instantiated once, and digits are shown or hidden by alpha. A string of
 * several digits forms a chain: this object shows the first digit and a child Number, loaded from
 * Resources under this object's name, shows the rest. A shorter string destroys the tail of the
 * chain.
 */
using UnityEngine;

public class Number : MonoBehaviour
{
    public GameObject[] numberList = new GameObject[10];//数字数组

    //层级
    public int order = 0;

    private Number child;
    private int currentNumber = 0;//当前数字


    void Awake()
    {
        // Every digit starts hidden, then 0 is shown.
        CreateNumber();
        currentNumber = 0;
        ShowNumber();
    }

    /// <summary>
    /// 创建数字图案
    /// </summary>
    private void CreateNumber()
    {
        for (int i = 0; i < numberList.Length; i++)
        {
            // Replaces each prefab reference with its instance. currentNumber is set to i so that
            // ClearNumber hides that instance.
            numberList[i] = GameObject.Instantiate<GameObject>(numberList[i]);
            numberList[i].transform.position = this.gameObject.transform.position;
            numberList[i].transform.parent = this.gameObject.transform;
            numberList[i].GetComponent<SpriteRenderer>().sortingOrder = order;
            currentNumber = i;
            ClearNumber();
        }
    }

    /// <summary>
    /// 设置数字
    /// </summary>
    /// <param name="number"></param>
    public void Set(string number)
    {
        // Example: "987" shows 9 here and calls child.Set("87"). The child shows 8 and its own
        // child shows 7. Any non-digit character makes int.Parse throw.
        if (number.Length > 1)
        {
            Set(int.Parse(number[0].ToString()));


            number = DelNumber(number);
            if (child == null)
            {
                // The name is reset because Instantiate adds "(Clone)". This keeps the child
                // loadable when it later creates its own child.
                child = (Instantiate(Resources.Load(this.gameObject.name)) as GameObject).GetComponent<Number>();
                child.name = this.gameObject.name;
                child.gameObject.transform.parent = this.gameObject.transform.parent;
                // Places the child one digit-0 sprite width to the right, under the same parent.
                child.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x + numberList[0].GetComponent<SpriteRenderer>().sprite.bounds.size.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
               
            }
            child.Set(number);

        }
        else
        {
            Set(int.Parse(number));
            if (child != null)
            {
                // A one-digit string destroys the whole tail of the chain.
                child.DelNumber();
            }

        }
    }

    public void DelNumber()
    {
        if (child != null)
        {
            child.DelNumber();
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Returns the string without its first character, so "987" becomes "87".
    /// </summary>
    private string DelNumber(string number)
    {
        string rest = string.Empty;
        for (int i = 0; i < number.Length; i++)
        {
            if (i == 0) continue;
            rest += number[i];
        }

        return rest;
    }

    private void Set(int n)
    {
        // The display changes only when the digit differs from the one already shown.
        if (currentNumber != n)
        {
            ClearNumber();
            currentNumber = n;
            ShowNumber();
        }
    }

    /// <summary>
    /// 显示数字
    /// </summary>
    private void ShowNumber()
    {
        GameObject g = numberList[currentNumber];
        g.GetComponent<Renderer>().material.color = new Color(g.GetComponent<Renderer>().material.color.r, g.GetComponent<Renderer>().material.color.g, g.GetComponent<Renderer>().material.color.b, 1);
    }

    /// <summary>
    /// 清除数字
    /// </summary>
    private void ClearNumber()
    {
        GameObject g = numberList[currentNumber];
        g.GetComponent<Renderer>().material.color = new Color(g.GetComponent<Renderer>().material.color.r, g.GetComponent<Renderer>().material.color.g, g.GetComponent<Renderer>().material.color.b, 0);
    }
}
