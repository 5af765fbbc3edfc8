/*
 * On press, moves this object to z 0 while keeping x and y.
 */
using UnityEngine;

public class TempDown : MouseDown {


    // Use this for initialization
    void Start () {
    }



    public override void Click()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y,0f);
    }

  


}
