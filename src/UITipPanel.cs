/*
 * Shows either the server-failure or the no-network message, and quits the application on confirm.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITipPanel : MonoBehaviour
{
    public Text tip;
	
    public void SetTip(bool isNet) {
        // AD passes true when its timer runs out and false when there is no network.
        if (isNet)
        {
            tip.text = "服务器连接失败,请尝试重新登录";
        }
        else
        {
            tip.text = "当前网络不可用，请检查当前网络是否连接了可用WIFI或移动网络";
        }
    }

    public void EnsureClick() {
        Application.Quit();
    }
}
