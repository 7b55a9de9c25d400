/*
 * Keeps the lobby's room list view in step with server events and forwards the player's lobby
 * actions to the server. Each list-changing event (full list, new room, destroyed room) re-runs
 * UpdateListByDropValue with the last stored filter. That call rebuilds roomListCache from
 * GameDataManager's RoomList, sorts it with RoomSort and hands it to the view. Requests go out
 * through ServerCore or SocketManager, and the matching Subscribe handlers take the replies,
 * switching the view to the room scene on SUCCESS. The join path is gated by canClickRoomItem so
 * only one join request is outstanding at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Event = MELVANIA.Event;

public class RoomListPresenter : BasePresenter
{
    private IRoomListView view;
    private List<Room> roomListCache;
    /// <summary>
    /// Last filter value given to UpdateListByDropValue, reused when server updates arrive so the
    /// player's chosen filter survives every refresh.
    /// </summary>
    private int dropValue;
    private bool canClickRoomItem = true;
    RoomSort roomSort = new RoomSort();

    public RoomListPresenter(IRoomListView view)
    {
        this.view = view;
        // Builds the first list with filter 0 as soon as the presenter exists; if GameDataManager
        // has no list yet, the view is left untouched.
        UpdateListByDropValue(0);
    }

    public List<Room> GetRooms()
    {
        // Returns the last filtered, sorted list, or null if no room list was available at the
        // last refresh.
        return roomListCache;
    }

    /// <summary>
    /// 请求离开大厅
    /// </summary>
    public void PostExitArea()
    {
        ServerCore.Send(CMD.EXIT_SERVICE_AREA, true);
    }

    /// <summary>
    /// 响应离开游戏
    /// </summary>
    [Event.Subscribe(CMD.EXIT_SERVICE_AREA)]
    public void ReceiveExitResponse(CommonResponse response)
    {
        view.ExitArea();
    }

    [Event.Subscribe(CMD.RECEIVE_ROOM_LIST)]
    public void ReciveRoomList(RoomListReceive response)
    {
        // The payload is not read; the list is rebuilt from GameDataManager's RoomList with the
        // current filter.
        UpdateListByDropValue(dropValue);
    }

    /// <summary>
    /// 房间回复
    /// </summary>
    [Event.Subscribe(CMD.JOIN_ROOM)]
    public void InRoomRecive(CommonResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            view.SwitchRoomScene();
        }
        // Reset on any reply, success or not, so a failed join lets the player pick a room again.
        canClickRoomItem = true;
    }

    /// <summary>
    /// 请求进入房间
    /// </summary>
    /// <param name="roomNo">房间号</param>
    /// <param name="pwd">房间密码</param>
    public void PostJoinRoom(int roomNo, string pwd = "")
    {
        // One join at a time: the 1201 reply re-enables it.
        if (!canClickRoomItem)
        {
            return;
        }
        // Set before sending so repeated taps during the round trip return early above.
        canClickRoomItem = false;
        RoomInRequest request = new RoomInRequest(roomNo, pwd);
        MELVANIA.Net.SocketManager.GetInstance().Send(SocketConstant.GAME_SERVER, CMD.JOIN_ROOM, request);
    }

    /// <summary>
    /// 快速加入游戏
    /// </summary>
    public void PostQuickJoinRoom(int type)
    {
        // The room type is the only packed argument and the reply arrives in QuickJoinRoomRecive;
        // unlike PostJoinRoom there is no click gate here.
        ServerCore.Send(CMD.QUICK_JOIN_ROOM, MELVANIA.Net.ByteBuffer.AllocateObjects(type), true);
    }

    /// <summary>
    /// 快速进入房间响应
    /// </summary>
    [Event.Subscribe(CMD.QUICK_JOIN_ROOM)]
    public void QuickJoinRoomRecive(CommonResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            view.SwitchRoomScene();
        }
        else
        {
            // On failure the server's message is shown as a toast and the lobby stays as it is.
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
    }

    /// <summary>
    /// 请求创建房间
    /// </summary>
    public void PostCreateRoom(RoomCreateRequest request)
    {
        MELVANIA.Net.SocketManager.GetInstance().Send(SocketConstant.GAME_SERVER, CMD.CREATE_ROOM, request);
    }

    [Event.Subscribe(CMD.CREATE_ROOM)]
    public void ReceiveCreateRoomResponse(RoomOpreateResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            // The create dialog is closed before the scene switch; on failure nothing happens
            // here, so the dialog stays open.
            view.CloseCreatRoom();
            view.SwitchRoomScene();
        }
    }

    /// <summary>
    /// 收到新的房间信息
    /// </summary>
    [Event.Subscribe(CMD.RECEIVE_ROOM_ITEM)]
    public void ReceiveRoomItem(RoomOpreateResponse response)
    {
        // Same as ReciveRoomList: the payload is ignored and the filtered list is rebuilt.
        UpdateListByDropValue(dropValue);
    }

    /// <summary>
    /// 收到解散房间通知
    /// </summary>
    [Event.Subscribe(CMD.RECEIVE_ROOM_DESTROY)]
    public void ReceiveRoomDestroy(RoomOpreateResponse response)
    {
        // The destroyed room's payload is ignored; the rebuild from RoomList drops whatever is no
        // longer there.
        UpdateListByDropValue(dropValue);
    }

    /// <summary>
    /// 收到系统广播召集令
    /// </summary>
    [Event.Subscribe(CMD.RECEIVE_CALL_UP)]
    public void CallUpReceive(CallUpReceive receive)
    {
        string ServiceId = receive.ServiceId;
        // ServiceLevel arrives as a number and is cast to ServiceAreaType for the panel.
        ServiceAreaType serviceLevel = (ServiceAreaType)receive.ServiceLevel;
        int roomNo = receive.RoomNo;
        int roomType = receive.RoomType;
        string nickName = receive.NickName;
        view.ShowCallUpPanel(ServiceId, serviceLevel, roomNo, roomType, nickName);
    }

    /// <summary>
    /// 召集令进入房间响应
    /// </summary>
    [Event.Subscribe(CMD.JOIN_CALL_UP_ROOM)]
    public void JoinCallUpRoom(RoomOpreateResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            // Stops the call-up countdown under the same key UICallUpPanel.Show starts it with, so
            // its ticks stop once the player is joining the room.
            GameTimer.StopTimerByKey("CallUpPanelCountDown");
            GameBackControl.ClearPanel();
            view.SwitchRoomScene();
        }
        else
        {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
    }

    /// <summary>
    /// 根据大厅下拉框对应的value更新房间列表
    /// </summary>
    /// <param name="dropValue"></param>
    public void UpdateListByDropValue(int dropValue = 0)
    {
        // Stored before fetching, so later refreshes reuse this filter even when no list is
        // available yet.
        this.dropValue = dropValue;
        roomListCache = GetRoomListByDropValue(dropValue);
        if (roomListCache != null)
        {
            // Sorts in place with RoomSort; for the ALL filter this is the list object RoomList
            // returned, not a copy made here.
            roomListCache.Sort(roomSort);
            view.ReplaceRoomList(roomListCache);
        }
    }

    private List<Room> GetRoomListByDropValue(int value)
    {
        List<Room> all = GameDataManager.GetInstance().RoomList;
        // No list yet gives null, and the view keeps its previous list.
        if (all == null)
        {
            return null;
        }
        List<Room> newList = new List<Room>();
        int length = all.Count;
        // The drop-down index is read directly as a RoomType value, so the drop-down order must
        // match the enum's numbering.
        RoomType roomType = (RoomType)value;
        if (roomType == RoomType.ALL)
        {
            newList = all;
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                Room room = all[i];
                // && binds tighter than ||, so a room is kept when the filter is WATCH and its
                // status is ING, or when its Type equals the filter; under WATCH, any room whose
                // type is WATCH is kept too.
                if (roomType == RoomType.WATCH && room.Status == BattleStatus.ING || room.Type == roomType)
                {
                    newList.Add(all[i]);
                }
            }
        }
        return newList;
    }
}
