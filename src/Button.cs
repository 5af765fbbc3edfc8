/*
 * Forwards the object's mouse down, up, enter and exit events to the Click of the MouseDown,
 * MouseUp, MouseEnter or MouseExit component on the same object. The components are fetched once
 * in Start, and any that is absent is skipped.
 */
using UnityEngine;

public class Button : MonoBehaviour {

    MouseDown down;
    MouseUp up;
    MouseEnter enter;
    MouseExit exit;


    void Start () {
        enter = gameObject.GetComponent<MouseEnter>();
        down = gameObject.GetComponent<MouseDown>();
        up = gameObject.GetComponent<MouseUp>();
        exit = gameObject.GetComponent<MouseExit>();
    }



    void OnMouseDown() {
        if(down != null)
        {
            down.Click();
        }
    }
    void OnMouseUp() {
        if (up != null)
        {
            up.Click();
        }
    }

    void OnMouseEnter() {
        if (enter != null)
        {
            enter.Click();
        }
    }
    void OnMouseExit() {
        if (exit != null)
        {
            exit.Click();
        }
    }


}
