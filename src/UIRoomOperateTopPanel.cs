/*
 * Runs the room's top bar. Every frame, Update writes the clock as HH:mm and compares
 * Application.internetReachability with the last stored value, swapping the signal icon only when
 * it changes. It also toggles the spectator tree panel and opens the settings panel, registering
 * each with GameBackControl for back navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomOperateTopPanel : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it. While it is true, TreePanelShow calls treePanel.Hide
    /// instead of showing the panel.
    /// </summary>
    public static bool isShow = false;
    //网络链接图片
    public Image signalImg;
    //时间 显示
    public Text timeTitle;
    public TreePanel treePanel;//旁观左侧界面
    public UIRoomSettingPanel settingPanel;
    public GameObject invateFriend;
    public Text totalCountdown;//总倒计时滚动
    public GameObject subTimesPanel; //弹出框面板
    /// <summary>
    /// Starts at the enum default, NotReachable, so the first frame swaps the icon only if the
    /// device is reachable.
    /// </summary>
    NetworkReachability networkReachability;

    void Update() {
        TimeData(timeTitle);
        NetworkUpdata();
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    /// <param name="timeText"></param>
    public void TimeData(Text timeText) {
        timeText.text = System.DateTime.Now.ToString("HH:mm");

    }

    /// <summary>
    /// 显示观众界面
    /// </summary>
    public void TreePanelShow()
    {
        if (isShow == false)
        {
            //设置当前面板回退接口
            GameBackControl.setCurrentPanelInteface(treePanel);
            UIManager.Show(this.treePanel);
            isShow = !isShow;
        }
        else {
            treePanel.Hide();
        }
	}

    //玩家列表刷新
    public void UpdateTree(List<Player> players, bool isSit)
    {
        this.treePanel.UpdateTreePlayer(players, isSit);
    }

    public void SettingPanelShow() {
        UIManager.Show(settingPanel);
        GameBackControl.setCurrentPanelInteface(settingPanel);

    }
    //刷新网络
    public void NetworkUpdata() {
        if (networkReachability != GetNetworkReachabilityType())
        {
            ChangeNetwork();
        }
    }
    //切换网络链接状态
    void ChangeNetwork()
    {
        string signalPath = string.Empty;
        // Carrier data maps to the 4G icon and a local network to wifi_4. Anything else, including
        // no connection, maps to wifi_1.
        if (GetNetworkReachabilityType() == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            signalPath = "4G";//修改图片路径

        }
        else if (GetNetworkReachabilityType() == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            signalPath = "wifi_4";

        }
        else
        {
            signalPath = "wifi_1";
        }
        UIManager.ChangeImage(this.signalImg, "Images/Room/Top/" + signalPath);
        // Stored after the image swap, so NetworkUpdata skips later frames until reachability
        // changes again.
        networkReachability = GetNetworkReachabilityType();
    }
    //获取当前网络连接类型
    public NetworkReachability GetNetworkReachabilityType() {
        return Application.internetReachability;
    }

    /// <summary>
    /// 敬请期待
    /// </summary>
    public void InvateFriendPanelShow()
    {
        UIAssistCanvasControl.ShowToast("敬请期待", ToastStyle.DEFAULT);
    }
}
