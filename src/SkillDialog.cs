/*
 * Confirming runs the star-up through the ad path, requests an ad, then closes the dialog;
 * cancelling only closes it.
 */
using UnityEngine;

public class SkillDialog : MonoBehaviour {

    public StartScene_Button_StarUp startScene_Button_StarUp;

    public void Ok(){
        startScene_Button_StarUp.AdStarUp();
        ExampleScript.instance.ShowAd(MyAdType.随机升级任意一条属性);
        Cancel();
    }

    public void Cancel(){
        StartMapDialog.instance.HideSkillDialog();
    }

}
