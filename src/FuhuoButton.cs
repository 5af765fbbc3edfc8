/*
 * Runs the shared button press and release handling. On release it asks ExampleScript to show an
 * ad and, if ShowAd returns true, calls PlayStop.instance.Stop.
 */
using UnityEngine;

public class FuhuoButton : MyButtonBase
{
    // Use this for initialization
    void Start()
    {
        Init ();
    }

    void OnMouseDown()
    {
        MyOnMouseDown();
    }

    void OnMouseUp()
    {
        MyOnMouseUp();
        if (ExampleScript.instance.ShowAd(MyAdType.游戏内复活))
        {
            PlayStop.instance.Stop();
        }
    }

}
