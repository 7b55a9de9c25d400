/// <summary>
/// Builds the payment URL from the account id and amount, using the alipay path for ZHIFUBAO and
/// the wxpay path for every other type, and hands SDK payments to the native layer.
/// </summary>
public class PayCore
{
    public static void CallSdk(PayType type, string orderInfo)
    {
        SDK.Pay((int)type, orderInfo);
    }

    public static string BuildPayUrl(PayType type, string id, double money)
    {
        if (type == PayType.ZHIFUBAO)
        {
            return "http://www.game.example/pay/alipay?accountId=" + id + "&money=" + money;
        }

        return "http://www.game.example/pay/wxpay?accountId=" + id + "&money=" + money;
    }
}
