// Stand-in for the TalkingData game analytics SDK: every call logs its event through Debug.Log
// and sends nothing.
using UnityEngine;

public enum AccountType
{
    ANONYMOUS,
    REGISTERED,
    TYPE1,
    TYPE2,
}

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("[TalkingData] start " + appId + " " + channelId);
    }
}

public class TDGAAccount
{
    string accountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("[TalkingData] login " + accountId);
        return new TDGAAccount { accountId = accountId };
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("[TalkingData] account " + accountId + " type " + type);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Debug.Log("[TalkingData] purchase " + item + " x" + itemNumber + " for " + priceInVirtualCurrency);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("[TalkingData] mission begin " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("[TalkingData] mission completed " + missionId);
    }

    public static void OnFailed(string missionId, string cause)
    {
        Debug.Log("[TalkingData] mission failed " + missionId + " " + cause);
    }
}
