/*
 * Reads the joystick every frame and picks the stronger axis. When that axis reaches at least 3 in
 * magnitude, it sends one of four directions to the MoveControl on the object named "Player".
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{


    public bl_Joystick Joystick;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        float x = Joystick.Horizontal;
        float y = Joystick.Vertical;
        // Ties go to the vertical branch. Example: x 4, y -2 calls ClickRight; x 2, y 2.5 does
        // nothing, because neither axis reaches 3.
        if (Mathf.Abs(x) > Mathf.Abs(y))
        {
            if (Mathf.Abs(x) >= 3f)
            {
                if (x > 0)
                {
                    ClickRight();
                }
                else
                {
                    ClickLeft();
                }
            }
        }
        else
        {
            if (Mathf.Abs(y) >= 3f)
            {
                if (y > 0)
                {
                    ClickUp();
                }
                else
                {
                    ClickDown();
                }
            }
        }
    }


    public void ClickUp()
    {
        // Looks up "Player" on every call and does nothing if it is missing. The found object must
        // have a MoveControl.
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            player.GetComponent<MoveControl>().PlayerUp();
        }
    }

    public void ClickDown()
    {
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            player.GetComponent<MoveControl>().PlayerDown();
        }

    }

    public void ClickLeft()
    {
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            player.GetComponent<MoveControl>().PlayerLeft();
        }
    }

    public void ClickRight()
    {
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            player.GetComponent<MoveControl>().PlayerRight();
        }

    }
}
