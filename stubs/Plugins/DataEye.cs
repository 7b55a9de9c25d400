// Stand-in for the DataEye analytics SDK (DCAgent, DCAccount, DCCoin, DCItem, DCVirtualCurrency): records nothing remote, prints one line per call.
using UnityEngine;

public enum DCAccountType
{
    Registered = 1,
    QQ = 2,
    WeiXin = 3
}

/// <summary>
/// The callers spell the members in both casings; each lower-case name is the same value as the
/// capitalised one.
/// </summary>
public enum DCGender
{
    Male = 1,
    Female = 2,
    male = Male,
    female = Female
}

public class DCAgent
{
    private static DCAgent instance;

    public static DCAgent getInstance()
    {
        if (instance == null)
        {
            instance = new DCAgent();
        }
        return instance;
    }

    public void initWithAppIdAndChannelId(string appId, string channelId)
    {
        Debug.Log("[DataEye] init " + appId + " " + channelId);
    }

    public static string getUID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static void uploadNow()
    {
        Debug.Log("[DataEye] uploadNow");
    }

    public static void onKillProcessOrExit()
    {
        Debug.Log("[DataEye] onKillProcessOrExit");
    }
}

public class DCAccount
{
    public static void login(string accountId)
    {
        Debug.Log("[DataEye] login " + accountId);
    }

    public static void logout()
    {
        Debug.Log("[DataEye] logout");
    }

    public static void setAccountType(DCAccountType type)
    {
        Debug.Log("[DataEye] setAccountType " + type);
    }

    public static void setGender(DCGender gender)
    {
        Debug.Log("[DataEye] setGender " + gender);
    }

    public static void setLevel(int level)
    {
        Debug.Log("[DataEye] setLevel " + level);
    }
}

public class DCCoin
{
    public static void setCoinNum(long total, string coinType)
    {
        Debug.Log("[DataEye] setCoinNum " + total + " " + coinType);
    }

    public static void gain(string reason, string coinType, long gain, long total)
    {
        Debug.Log("[DataEye] gain " + reason + " " + coinType + " " + gain + " " + total);
    }

    public static void lost(string reason, string coinType, long lost, long total)
    {
        Debug.Log("[DataEye] lost " + reason + " " + coinType + " " + lost + " " + total);
    }
}

public class DCItem
{
    public static void get(string itemId, string itemType, int itemCount, string reason)
    {
        Debug.Log("[DataEye] item get " + itemId + " " + itemType + " " + itemCount + " " + reason);
    }

    public static void buy(string itemId, string itemType, int itemCount, long virtualCurrency, string currencyType, string consumePoint)
    {
        Debug.Log("[DataEye] item buy " + itemId + " " + itemType + " " + itemCount + " " + virtualCurrency + " " + currencyType + " " + consumePoint);
    }

    public static void consume(string itemId, string itemType, int itemCount, string reason)
    {
        Debug.Log("[DataEye] item consume " + itemId + " " + itemType + " " + itemCount + " " + reason);
    }
}

public class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    {
        Debug.Log("[DataEye] paymentSuccess " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
    }
}
