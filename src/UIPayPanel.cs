/*
 * A shop panel that shows the diamond count and opens the payment choice for a price tier. It
 * registers with EventBus in Start, refreshes the count on each player-update event, and
 * unregisters in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Event;

public class UIPayPanel : MonoBehaviour, IBaseExit
{
    public Text coinNum;

    private string[] productIds = {"10001", "10002", "10003", "10004", "10005", "10006" };

    /// <summary>
    /// PayClick indexes this array, so valid indices run from 0 to 5.
    /// </summary>
    private int[] prices = { 6, 30, 68, 128, 328, 648 };

    void Start()
    {
        UpdateDiamond();
        EventBus.GetDefault().Register(this);
    }

    public void UpdateDiamond()
    {
        coinNum.text = GameDataManager.GetInstance().CurrentPlayer.DiamondCount.ToString();
    }

    private void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
    }

    [Subscribe(CMD.RECEIVE_PLAYER_UPDATE)]
    public void ReceivePlayerUpdate(LoginResponse response)
    {
        Player player = response.Player;
        // The level and diamond count from the event go to the DC classes; the label then reads
        // CurrentPlayer.
        DCAccount.setLevel(player.Level);
        DCCoin.setCoinNum(player.DiamondCount, "网杀币");
        UpdateDiamond();
    }

    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Hide(this.gameObject);
    }

    public void PayClick(int index)
    {
        // Index 2 passes 68 to ShowChoicePay.
        UIAssistCanvasControl.ShowChoicePay(prices[index]);
    }

    public void Exit()
    {
        CloseClick();
    }
}
