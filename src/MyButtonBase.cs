/*
 * Switches a button between pressed and released looks by z depth. Init puts Button_Up at -1 and
 * Button_Down at -0.5. MyOnMouseDown moves Button_Down to -1.5, nearer than Button_Up to a camera
 * looking along +z, and MyOnMouseUp returns it to -0.5.
 */
using UnityEngine;

/// <summary>
/// 按钮点击效果
/// </summary>
public class MyButtonBase : MonoBehaviour
{
    public GameObject Button_Down;      // 按钮压下背景
    public GameObject Button_Up;        // 按钮释放背景

    /// <summary>
    /// 初始化按钮
    /// </summary>
    public void Init()
    {
        Button_Up.transform.localPosition = new Vector3(Button_Up.transform.localPosition.x, Button_Up.transform.localPosition.y, -1);

        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -0.5f);
    }

    /// <summary>
    /// 将按钮外观压下
    /// </summary>
    public void MyOnMouseDown()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -1.5f);
    }

    /// <summary>
    /// 释放按钮外观
    /// </summary>
    public void MyOnMouseUp()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -0.5f);
    }

}
