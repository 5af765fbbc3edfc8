/*
 * Keeps one persistent object that starts the TGSDK ad library, preloads ad scenes and turns ad
 * results into game effects. Awake registers the init handler and then calls Initialize. Start
 * runs PreloadAd, which assigns every other handler before asking TGSDK to preload. The preload
 * success handler fills the scenes list. ShowAd(MyAdType) and IsShowAd index that list by the
 * enum's numeric value, so both return false until it exists. The money scene pays out when its ad
 * shows, while the revive and double scenes act in the close handler according to the award flag.
 */
using System;
using System.Text.RegularExpressions;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExampleScript:MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a later copy of this component replaces an earlier one; other scripts reach
    /// the ad methods through it.
    /// </summary>
    public static ExampleScript instance = null;

    public InputField sceneId;
    public Text logField;

    /// <summary>
    /// Ad scene IDs from the last preload success, in the order TGSDK reported them; null until
    /// then.
    /// </summary>
    string[] scenes;
    /// <summary>
    /// Cursor into scenes for the test controls; LastScene and NextScene keep it between 0 and the
    /// last index.
    /// </summary>
    int sceneIndex;
    string[] sceneNames;

    /// <summary>
    /// Cleared once a banner shows successfully; after that ShowAd refuses the banner type.
    /// </summary>
    public bool isShowBanner = true;

    void Awake()
    {
        instance = this;
        // The object survives scene loads, so the TGSDK handlers, which capture this instance,
        // keep a live target.
        DontDestroyOnLoad(gameObject);
        // Assigned before Initialize so the handler is in place when initialization reports back.
        TGSDK.SDKInitFinishedCallback = (string msg) => {
            TGSDK.TagPayingUser(TGPayingUser.TGMediumPaymentUser, "CNY", 0, 0);
            Log("TGSDK finished : " + msg);
            Debug.Log("TGSDK GetUserGDPRConsentStatus = " + TGSDK.GetUserGDPRConsentStatus());
            TGSDK.SetUserGDPRConsentStatus("yes");
            Debug.Log("TGSDK GetIsAgeRestrictedUser = " + TGSDK.GetIsAgeRestrictedUser());
            TGSDK.SetIsAgeRestrictedUser("no");
            // The banner is a third of the display wide, starts a third in from the left, and its
            // y is the display height minus 12.3% of the screen height. On a 1080 by 1920 screen
            // the height is about 236.2, x and width are 360, and y is about 1683.8.
            float height = Screen.height * 0.123f;
            TGSDK.SetBannerConfig("YOUR_BANNER_SCENE_ID", "TGBannerNormal",
                Display.main.systemWidth / 3, Display.main.systemHeight - height,
                Display.main.systemWidth / 3, height, 30);


        };
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");

    }

    public void Log(string message)
    {
        Debug.Log("[TGSDK-Unity]  " + message);
        if (logField != null)
        {
            // Once the field holds more than 100 characters, the next message replaces the whole
            // text instead of being appended, which keeps the field short.
            if (logField.text.Length > 100)
            {
                logField.text = message;
            }
            else
                logField.text = logField.text + "\n" + message;
        }
    }

    // Use this for initialization
    void Start()
    {
        PreloadAd();
    }

    public void PreloadAd()
    {
        TGSDK.PreloadAdSuccessCallback = (string msg) =>
        {
            Log("PreloadAdSuccessCallback : " + msg);
            // Splits on every comma, so "a,b" gives two IDs and an empty message gives one empty
            // ID.
            scenes = Regex.Split(msg, ",", RegexOptions.IgnoreCase);
            sceneNames = new string[scenes.Length];
            for (int i = 0; i < scenes.Length; i++)
            {
                string scene = scenes[i];
                string name = TGSDK.GetSceneNameById(scene);
                // The label is the scene name followed directly by its ID, with no separator;
                // sceneNames stays index-aligned with scenes.
                sceneNames[i] = name + scene;
            }
            RefreshSceneId();
        };
        TGSDK.PreloadAdFailedCallback = (string msg) =>
        {
            Log("PreloadAdFailedCallback : " + msg);
        };
        TGSDK.InterstitialLoadedCallback = (string msg) =>
        {
            Log("InterstitialLoadedCallback : " + msg);
        };
        TGSDK.InterstitialVideoLoadedCallback = (string msg) =>
        {
            Log("InterstitialVideoLoadedCallback : " + msg);
        };
        TGSDK.AwardVideoLoadedCallback = (string msg) =>
        {
            Log("AwardVideoLoadedCallback : " + msg);
        };
        TGSDK.AdShowSuccessCallback = (scene, msg) =>
        {
            Log("AdShow : " + scene + " SuccessCallback : " + msg);
            switch (scene)
            {
                case "YOUR_BANNER_SCENE_ID":
                    isShowBanner = false;
                    break;

                // 看广告领金币、钻石
                case "YOUR_MONEY_SCENE_ID":
                        // The money reward is paid on show success with no award check: 500 jewels
                        // and 2 coins, a hero panel redraw, then a save. StartMapDialog.instance
                        // and an object named SelectCount must exist in the active scene, or these
                        // calls throw.
                        StartMapDialog.instance.HideMoneyDialog();
                        Global.playerData.jewel += 500;
                        Global.playerData.coin += 2;
                        GameObject.Find("SelectCount").GetComponent<SelectCount>().
                        FlashUI_StartScene_SelectHero();
                        Global.Save_GameData();
                    break;

                case "YOUR_DOUBLE_SCENE_ID":
                    break;

                default:
                    break;
            }

        };
        TGSDK.AdShowFailedCallback = (scene, msg, err) =>
        {
            Log("AdShow : " + scene + " FailedCallback : " + msg + ", " + err);
            switch (scene)
            {
                case "YOUR_BANNER_SCENE_ID":
                    // On banner failure the banner is closed and requested again only in startMap
                    // or WaitMap; that retry returns false if isShowBanner has been cleared.
                    Scene nowScene = SceneManager.GetActiveScene();
                    MyCloseBanner();
                    if (nowScene.name == "startMap" || nowScene.name == "WaitMap")
                        ShowAd(MyAdType.banner广告);
                    break;

                // 看广告领金币、钻石
                case "YOUR_MONEY_SCENE_ID":
                    break;

                case "YOUR_DOUBLE_SCENE_ID":
                        // If the double ad fails to show, play resumes and the game ends with no
                        // doubled payout.
                        PlayStop.instance.Play();

                        Camera.main.GetComponent<GameScene>().GameOver();

                    break;

                default:
                    break;
            }
        };
        TGSDK.AdCloseCallback = (scene, msg, award) =>
        {
            Log("AdClose : " + scene + " Callback : " + msg + " Award : " + award);
            if (award)
            {
                switch (scene)
                {
                    case "YOUR_REVIVE_SCENE_ID"://免费复活 
                        Camera.main.GetComponent<GameScene>().CreatePlayer();
                        GameOver_Load.instance.Close();
                        break;
                    case "YOUR_DOUBLE_SCENE_ID": // 免费翻倍
                        PlayStop.instance.Play();

                        // Example: level 25 gives profit 38 + 5 * 3 = 53, and 300 stones give a
                        // bonus of (int)(3 * 53) = 159, so jewels rise by 600 + 159 = 759.
                        // stoneCount is then zeroed so the payout happens once.
                        int profit = GetProfit(Global.currentHero.level);
                        int bonus = (int)(Global.stoneCount / 100f * profit);
                        Global.playerData.jewel += Global.stoneCount * 2+bonus;
                        Global.stoneCount = 0;

                        Global.Save_GameData();
                        Camera.main.GetComponent<GameScene>().GameOver();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A double ad closed without award still resumes and ends the game, paying
                // nothing.
                switch (scene)
                {
                    case "YOUR_DOUBLE_SCENE_ID": // 免费翻倍
                        PlayStop.instance.Play();

                        Camera.main.GetComponent<GameScene>().GameOver();

                        break;
                    default:
                        break;
                }


            }
        };
        TGSDK.AdClickCallback = (scene, msg) =>
        {
            Log("AdClick : " + scene + " Callback : " + msg);
        };

        // Called last so every handler above is registered before preloading starts.
        TGSDK.PreloadAd();
    }

    void RefreshSceneId()
    {
        // Does nothing before the first preload success, or when that preload returned no scenes.
        if (scenes != null && scenes.Length > 0)
        {
            sceneId.text = sceneNames[sceneIndex];
        }
    }

    public void LastScene()
    {
        if (sceneIndex > 0)
        {
            sceneIndex--;
            RefreshSceneId();
        }
    }

    public void NextScene()
    {
        if (sceneIndex < scenes.Length - 1)
        {
            sceneIndex++;
            RefreshSceneId();
        }
    }

    public void ShowAd()
    {
        // Test-control path: shows the ad at the cursor if TGSDK reports it ready, otherwise it
        // only logs.
        string _sceneId = scenes[sceneIndex];
        if (TGSDK.CouldShowAd(_sceneId))
        {
            TGSDK.ShowAd(_sceneId);
        }
        else
        {
            Log("Scene " + _sceneId + " could not to show");
        }
    }

    /// <summary>
    /// The enum value is used directly as an index into scenes, so MyAdType's order must match the
    /// preload order, and a value past the end throws. Returns true only when TGSDK was asked to
    /// show the ad.
    /// </summary>
    public bool ShowAd(MyAdType myAdType)
    {
        if (scenes == null) return false;
        string _sceneId = scenes[(int)myAdType];
        if (myAdType == MyAdType.banner广告 && !isShowBanner)
        {
            return false;
        }
        if (TGSDK.CouldShowAd(_sceneId))
        {
            TGSDK.ShowAd(_sceneId);
            return true;
        }
        else
        {
            Log("Scene " + _sceneId + " could not to show");
            return false;
        }

    }

    public void ShowTestView()
    {
        string _sceneId = scenes[sceneIndex];
        TGSDK.ShowTestView(_sceneId);
    }

    public void CloseBanner()
    {
        // Closes the banner for the cursor scene, while MyCloseBanner always closes the fixed
        // banner scene.
        string _sceneId = scenes[sceneIndex];
        TGSDK.CloseBanner(_sceneId);
    }
    public void MyCloseBanner()
    {
        TGSDK.CloseBanner("YOUR_BANNER_SCENE_ID");
    }

    public bool IsShowAd(MyAdType myAdType)
    {
        if (scenes == null) return false;
        // Same index mapping as ShowAd, but it only reports readiness.
        string _sceneId = scenes[(int)myAdType];
        return TGSDK.CouldShowAd(_sceneId);
    }

    /// <summary>
    /// Each 20-level band adds 2, 3, 4, 5 and then 6 per level, and each band starts where the
    /// previous one ended: level 20 gives 38, 40 gives 98, 60 gives 178, 80 gives 278 and 99 gives
    /// 392. Levels below 1 or above 99 give 0.
    /// </summary>
    public int GetProfit(int Level)
    {
        int profit;
        if (Level > 0 && Level <= 20)
        {
            profit = (Level - 1) * 2;
        }
        else if (Level > 20 && Level <= 40)
        {
            profit = 38 + (Level - 20) * 3;
        }
        else if (Level > 40 && Level <= 60)
        {
            profit = 98 + (Level - 40) * 4;
        }
        else if (Level > 60 && Level <= 80)
        {
            profit = 178 + (Level - 60) * 5;
        }
        else if (Level > 80 && Level <= 99)
        {
            profit = 278 + (Level - 80) * 6;
        }
        else
        {
            profit = 0;
        }
        return profit;
    }
}
