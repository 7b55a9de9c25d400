/*
 * Lets the player choose a payment method for a given price and starts the payment.
 * ShowChoicePayPanel sets the price and the display, OnChangeValue sets the method, and
 * EnsureClick passes both to GameApplication.Pay. That call's callback hands the server result to
 * PayCore or shows a failure toast.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChoicePayPanel : MonoBehaviour, IBaseExit
{
    public Image coinIcon;
    public Text coinCount;
    public Text coinPrice;

    private PayType type;
    private double price;

    private void Pay(PayType type, double money)
    {
        string userId = GameDataManager.GetInstance().CurrentPlayer.Id;
        GameApplication.Instance.Pay(type, userId, money, (payType, result) =>
        {
            if (result.code == (int)CodeType.SUCCESS)
            {
                PayCore.CallSdk(payType, result.content);
            }
            else
            {
                UIAssistCanvasControl.ShowToast("支付失败 : " + result.message, ToastStyle.DEFAULT);
            }
        });
    }

    public void ShowChoicePayPanel(int price)
    {
        this.price = price;
        coinIcon.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Pay/" + price + "Image");
        // The coins shown are ten times the price, so a price of 30 displays "x300".
        coinCount.text = "x" + price * 10;
        coinPrice.text = price.ToString();
    }
    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Hide(this.gameObject);
    }

    public void OnChangeValue(int value)
    {
        // Until this runs, type keeps the enum's default value.
        type = (PayType)value;
    }

    public void EnsureClick()
    {
        Pay(type, price);
        UIManager.Hide(gameObject);
    }

    public void Exit()
    {
        CloseClick();
    }
}
