// Stand-in for the on-screen joystick asset bl_Joystick: it holds the stick's axes, which the host
// sets (the example's `joy X Y`).
using UnityEngine;

public class bl_Joystick : MonoBehaviour
{
    public float Horizontal { get; set; }
    public float Vertical { get; set; }
}
