/*
 * On release, sets the parent's child 6_an1_1 back to z -1 and fires the parent Dialog's ok
 * handlers, which also destroy the dialog.
 */
using UnityEngine;

public class TempUp : MouseUp {
    public override void Click()
    {



        GameObject ok = transform.parent.Find("6_an1_1").gameObject;
        ok.transform.position = new Vector3 (ok.transform.position.x, ok.transform.position.y,-1f);

        transform.parent.GetComponent<Dialog>().RunOK();
    }


}
