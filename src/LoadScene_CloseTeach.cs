/*
 * On press, moves Back to z -1 and Teach to z 20. It then resets the tutorial page on loadScene's
 * LoadScene_UpdataUI to 0 before asking that UI to redraw, so the redraw sees the first page.
 */
using UnityEngine;

public class LoadScene_CloseTeach : MonoBehaviour {

    public GameObject loadScene;

    public GameObject Back;
    public GameObject Teach;

    void OnMouseDown()
    {
        Back.transform.localPosition = new Vector3(Back.transform.localPosition.x, Back.transform.localPosition.y, -1f);
        Teach.transform.localPosition = new Vector3(Teach.transform.localPosition.x, Teach.transform.localPosition.y, 20f);

        loadScene.GetComponent<LoadScene_UpdataUI>().teachPage = 0;
        loadScene.GetComponent<LoadScene_UpdataUI>().UpdateTeachUI();
    }

}
