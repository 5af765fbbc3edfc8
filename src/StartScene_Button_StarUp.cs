/*
 * Upgrades the current hero's star rank through HttpManager's Send_1005. Update polls it the same
 * way as the level-up button. The press checks the jewel cost for the current rank. When jewels
 * are short but an ad is ready, the release opens the skill dialog with this button, whose
 * AdStarUp raises the rank locally without any request.
 */
using UnityEngine;

public class StartScene_Button_StarUp : MonoBehaviour
{

    public GameObject StarUp_Down;
    private HttpManager httpManager;
    public GameObject sc;
    /// <summary>
    /// Set on press when an ad can stand in for missing jewels; consumed and cleared on release.
    /// </summary>
    private bool showAd;
    void Start()
    {
        httpManager = new HttpManager();
        httpManager.httpIsActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (httpManager.httpIsActive)
        {
            if (httpManager.HTTPSTATE == HTTP_STATE.NULL)
            {
                // Started on every frame the state stays NULL, so HttpManager must leave NULL for
                // only one request to go out.
                StartCoroutine(httpManager.Send_1005());
            }
            else if (httpManager.HTTPSTATE == HTTP_STATE.COMPLETE)
            {
                httpManager.httpIsActive = false;
                httpManager.HTTPSTATE = HTTP_STATE.NULL;
                
                sc.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
            }
        }
    }
    void OnMouseDown()
    {
        if (!Global.isLevelUpStar)
        {
            return;
        }

        // Presses are ignored while the skill dialog is open.
        if (StartMapDialog.instance.IsShowSkillDialog())
        {
            return;
        }
        // Star rank caps at 5. A press while a request is still in flight is ignored.
        if (!httpManager.httpIsActive && Global.currentHero.starLevel < 5)
        {
            // tempJewel is the balance that would remain, and no jewels are taken here. Example:
            // rank 2 with 1500 jewels gives 1500 - 2000 = -500, too few.
            int tempJewel = 0;
            if (Global.currentHero.starLevel == 0)
            {
                tempJewel = Global.playerData.jewel - 200;
            }
            else if (Global.currentHero.starLevel == 1)
            {
                tempJewel = Global.playerData.jewel - 600;
            }
            else if (Global.currentHero.starLevel == 2)
            {
                tempJewel = Global.playerData.jewel - 2000;
            }
            else if (Global.currentHero.starLevel == 3)
            {
                tempJewel = Global.playerData.jewel - 6000;
            }
            else
            {
                // Reached for rank 4, the last rank below the cap of 5, costing 18000.
                tempJewel = Global.playerData.jewel - 18000;
            }
            if (tempJewel < 0)
            {
                if (ExampleScript.instance.IsShowAd(MyAdType.随机升级任意一条属性))
                {
                    showAd = true;
                    return;
                }
                else
                {
                    GameInterface.ShowDialog("对不起，您的钻石不足", null, null, true, -90);
                    return;
                }

            }
            StarUp_Down.transform.localPosition = new Vector3(StarUp_Down.transform.localPosition.x,
               StarUp_Down.transform.localPosition.y, -1.5f);
            httpManager.httpIsActive = true;
        }
        else if (!httpManager.httpIsActive)
        {
            GameInterface.ShowDialog("英雄已经达到目前最高星级", null, null, true, -90);
        }

    }
    void OnMouseUp()
    {
        StarUp_Down.transform.localPosition = new Vector3(StarUp_Down.transform.localPosition.x,
            StarUp_Down.transform.localPosition.y, -0.5f);
        if (showAd)
        {
            // Opened on release, after the button image has been reset.
            StartMapDialog.instance.ShowSkillDialog(this);
            showAd = false;
        }
    }

    public void AdStarUp()
    {
        Global.currentHero.starLevel += 1;
        sc.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
    }
}
