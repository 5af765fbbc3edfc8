/*
 * Mouse-up hook that Button finds and calls; subclasses override Click.
 */
using UnityEngine;

public class MouseUp : Mouse {


}
