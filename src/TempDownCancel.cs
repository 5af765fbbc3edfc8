/*
 * Same press step as TempDown: moves this object to z 0, keeping x and y.
 */
using UnityEngine;

public class TempDownCancel : MouseDown {



    public override void Click()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
    }


}
