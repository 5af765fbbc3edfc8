/*
 * Shows one tutorial picture at a time by depth alone.
 */
using UnityEngine;

/// <summary>
/// 教程页图片更换显示类
/// 当teachPage改变时，改变相应的图片。
/// </summary>
public class LoadScene_UpdataUI : MonoBehaviour {	
    public int teachPage;
    public GameObject[] teachPicture;    

    public void UpdateTeachUI()
    {
        for (int i = 0; i < teachPicture.Length; i++)
        {
            // The picture whose index equals teachPage goes to z -1 and every other one to z 20,
            // so a teachPage outside 0..Length-1 leaves all of them at 20.
            if (i == teachPage)
            {
                teachPicture[i].transform.localPosition = new Vector3(teachPicture[i].transform.localPosition.x, teachPicture[i].transform.localPosition.y, -1.0f);
            }
            else
            {
                teachPicture[i].transform.localPosition = new Vector3(teachPicture[i].transform.localPosition.x, teachPicture[i].transform.localPosition.y, 20.0f);
            }
        }
    }

}
