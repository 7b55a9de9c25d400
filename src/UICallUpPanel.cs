/*
 * Shows a server call-up invitation to join a given room, with a 30-second countdown after which
 * the panel dismisses itself. UpdataCallUpPanel must run before the join button works, since it
 * stores the service level and room number sent with JOIN_CALL_UP_ROOM. Show starts the timer
 * under the key the lobby presenter stops on a successful join.
 */
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Net;

public class UICallUpPanel : MonoBehaviour, IBaseExit
{
    public Text callUpTitle;
    public Text roomTypeText;
    public Text subTitle;
    /// <summary>
    /// Stays -1 until UpdataCallUpPanel sets it; the join click does nothing while either this or
    /// roomNo is -1.
    /// </summary>
    private int serviceLevel = -1;

    private int roomNo = -1;

    private const int countDownTime = 30;
    public void Show()
    {
        StartCountDown("CallUpPanelCountDown");
        UIManager.Show(gameObject);
    }

    public void UpdataCallUpPanel(int _serviceLevel, int _roomNo, int _roomType, string nickName)
    {
        serviceLevel = _serviceLevel;
        roomNo = _roomNo;
        RoomType roomType = (RoomType)_roomType;
        roomTypeText.text = EnumUtils.GetDescription(roomType, true);
        // The room number is padded to three digits, e.g. 7 shows as 007.
        callUpTitle.text = string.Format("玩家【{0}】发布召集令\n快来{1}号房间一起玩吧", nickName, _roomNo.ToString("000"));
    }

    public void JoinCallUpRoomClick()
    {
        if (serviceLevel != -1 && roomNo != -1)
        {
            ServerCore.Send(CMD.JOIN_CALL_UP_ROOM,
            ByteBuffer.AllocateObjects(serviceLevel,
                roomNo),true);
        }
    }

    public void StartCountDown(string key)
    {
        subTitle.text = string.Format("{0}s", countDownTime);
        GameTimer.Execute(key, countDownTime, (int time) =>
        {
            // Each tick is run on the main thread through Loom before any UI is touched.
            Loom.QueueOnMainThread(() =>
            {
                // If the label is inactive the tick is dropped, including the final one, so that
                // tick does not dismiss the panel.
                if (subTitle != null && subTitle.isActiveAndEnabled)
                {
                    subTitle.text = string.Format("{0}s", time.ToString());
                    if (time <= 0)
                    {
                        subTitle.text = string.Empty;
                        DismissPanel();
                    }
                }
            });
        });
    }

    public void StopCallUpCountDown()
    {
        GameTimer.StopTimerByKey("CallUpPanelCountDown");
    }

    public void DismissPanel()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Dismiss(gameObject);
    }

    public void Exit()
    {
        StopCallUpCountDown();
        DismissPanel();
    }
}
