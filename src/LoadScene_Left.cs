/*
 * On press, moves the tutorial page of loadScene's LoadScene_UpdataUI back by one, clamped at 0,
 * then redraws. On page 0 the page stays 0.
 */
using UnityEngine;

public class LoadScene_Left : MonoBehaviour {

    public GameObject loadScene;

    void OnMouseDown()
    {
        loadScene.GetComponent<LoadScene_UpdataUI>().teachPage--;
        if (loadScene.GetComponent<LoadScene_UpdataUI>().teachPage < 0)
        {
            loadScene.GetComponent<LoadScene_UpdataUI>().teachPage = 0;
        }
        loadScene.GetComponent<LoadScene_UpdataUI>().UpdateTeachUI();
    }
}
