/*
 * Starts the analytics SDK once with a channel id chosen from the application identifier, and
 * keeps this object alive across scenes. Static wrappers then report account login, level and star
 * upgrades, virtual purchases and map missions.
 */
using UnityEngine;

public class TalkingDataHelper : MonoBehaviour {
    // Use this for initialization
    void Start () {
        DontDestroyOnLoad(gameObject);

        string channelId = "TalkingData";
        // Each identifier listed below selects its own channel; any other identifier keeps the
        // default set above.
        switch (Application.identifier)
        {
            case "com.valvoza.tanshishe.huawei":
                channelId = "huawei";
                break;
            case "com.valvoza.tanshishe.vivo":
                channelId = "vivo";
                break;
            case "com.valvoza.tanshishe.mi":
                channelId = "mi";
                break;
            case "com.valvoza.tanshishe.baidu":
                channelId = "baidu";
                break;
              


        }

        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", channelId);

    }

    static public void LoginSuccess()
    {
        account = TDGAAccount.SetAccount(Global.playerData.playerID);
        account.SetAccountType(AccountType.TYPE1);
    }
    static public void LevelUp(int level)
    {

        // Reported as one item priced (level - 1) * 10, so reaching level 5 reports 40.
        TDGAItem.OnPurchase("levelup", 1, (level - 1) * 10);

    }
    static public void StarUp(int count)
    {

        

        TDGAItem.OnPurchase("starup", 1, count);
      

    }
    static public void OnPurchase(string item, double priceInVirtualCurrency, int itemNumber = 1)
    {
      
        // Passes the item number before the price, matching the other purchase calls in this
        // class.
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);

    }

    static public void BeginMap(string mapid)
    {

        TDGAMission.OnBegin(mapid);
    
    }

    static public void CompletedMap(string mapid)
    {

        TDGAMission.OnCompleted(mapid);

    }
    static public void FailedMap(string mapid)
    {
        TDGAMission.OnFailed(mapid,string.Empty);
    }

    static public TDGAAccount account = null;

}
