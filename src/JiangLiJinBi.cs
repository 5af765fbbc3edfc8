/*
 * On release, opens StartMapDialog's money dialog, then runs MyButtonBase's release handling.
 */
using UnityEngine;

public class JiangLiJinBi : MyButtonBase
{
    void Start()
    {
        Init();
    }
    void OnMouseDown()
    {
        MyOnMouseDown();
    }
    void OnMouseUp()
    {
        StartMapDialog.instance.ShowMoneyDialog();
        MyOnMouseUp();
    }
}
