/*
 * Advances the tutorial one page per click by raising LoadScene_UpdataUI.teachPage and redrawing.
 * After the last page it moves Back and Teach to z -1 and 20 and rewinds to page 0.
 */
using UnityEngine;

/// <summary>
/// LoadScene教程页的右切按钮。
/// 控制教程页的向右切换。
/// </summary>
public class LoadScene_Right : MonoBehaviour {
    public GameObject loadScene;
    public GameObject Back;
    public GameObject Teach;

	void OnMouseDown () 
    {
        // This is a pre-increment, so a click on page 4 yields 5 and takes the closing branch.
        int i = ++loadScene.GetComponent<LoadScene_UpdataUI>().teachPage;
        if (i > 4)
        {
            Back.transform.localPosition = new Vector3(Back.transform.localPosition.x, Back.transform.localPosition.y, -1.0f);
            Teach.transform.localPosition = new Vector3(Teach.transform.localPosition.x, Teach.transform.localPosition.y, 20.0f);
            loadScene.GetComponent<LoadScene_UpdataUI>().teachPage = 0;
            loadScene.GetComponent<LoadScene_UpdataUI>().UpdateTeachUI();
        }
        else
        {
            loadScene.GetComponent<LoadScene_UpdataUI>().UpdateTeachUI();
            
        }
    }
}
