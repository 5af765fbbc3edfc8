/*
 * On release, sets the parent's child 6_an2_1 back to z -1 and fires the parent Dialog's cancel
 * handlers, which also destroy the dialog.
 */
using UnityEngine;

public class UpCancel : MouseUp {
    public override void Click()
    {
        GameObject cancel = transform.parent.Find("6_an2_1").gameObject;
        cancel.transform.position = new Vector3(cancel.transform.position.x, cancel.transform.position.y, -1f);
        transform.parent.GetComponent<Dialog>().RunCancel();
    }
}
