/*
 * Runs the room-list screen and passes itself to a RoomListPresenter. Create, find, quick join,
 * item clicks, password entry and back become presenter requests, while ReplaceRoomList,
 * UpdateRoomList, SwitchRoomScene, ExitArea and ShowToast update the list through a DataAdapter,
 * change scenes or show toasts. roomNoCache carries a protected room's number from the pick to
 * EnterPasswordClick. At most one call-up popup is kept, built from a prefab under the Canvas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRoomListPanel : MonoBehaviour, IRoomListView, IBaseExit, IBaseView 
{
    public UIListView listview;
    /// <summary>
    /// 创建房间界面
    /// </summary>
    public UICreatRoomPanel creatRoomPanel;
    /// <summary>
    /// 查找房间
    /// </summary>
    public UIFindRoomPanel findRoomPanel;
    /// <summary>
    /// 游戏标题
    /// </summary>
    public Image topTitle;
    /// <summary>
    /// 输入密码界面
    /// </summary>
    public UIInputPasswordPanel uiInputPasswordPanel;
    /// <summary>
    /// 房间类型选择
    /// </summary>
    public Dropdown setRoomsType;
    /// <summary>
    /// 房间列表请求业务类
    /// </summary>
    private RoomListPresenter presenter;
    /// <summary>
    /// 数据适配器
    /// </summary>
    private DataAdapter<Room> adapter;
    /// <summary>
    /// 要进入的房间房间
    /// </summary>
    private int roomNoCache;
    /// <summary>
    /// 召集界面
    /// </summary>
    private GameObject callUpPanel;
    private void Start()
    {
        // The presenter must exist before SetupPanel, whose find callback calls
        // presenter.GetRooms. The scene key is saved as 3 each time this screen starts.
        GameBackControl.setCurrentViewInteface(this);
        presenter = new RoomListPresenter(this);
        presenter.OnStart();
        CheckAdapter();
        SetupPanel();
        ChangeTopTitle();
        PlayerPrefs.SetInt("scene",3);
        // 关闭首页的音效
        AudioController.Instance.StopPlayAudio();
        GuideUtils.GeTCompleteBoot(GuideType.ROOMLIST, 6);
    }

    private void OnDestroy()
    {
        presenter.OnDestroy();
        // 关闭房间列表的背景音乐
        AudioController.Instance.BGMStop();
    }
    /// <summary>
    /// 设置操作面板
    /// </summary>
    private void SetupPanel()
    {
        // Matches only the rooms the presenter currently holds, by linear search on No. A null
        // list returns with no toast, and no match shows the not-found toast. A protected room
        // caches its number and opens the password panel, an open room is joined with an empty
        // password, and on a match the find panel is hidden.
        findRoomPanel.OnEnsureClick = (roomNo) =>
        {
            List<Room> rooms = presenter.GetRooms();
            if (null == rooms)
                return;
            int count = rooms.Count;

            for(int i = 0;i<count;i++)
            {
                if(roomNo == rooms[i].No)
                {
                    if (rooms[i].NeedPwd)
                    {
                        roomNoCache = rooms[i].No;
                        uiInputPasswordPanel.OpenClick();
                    }else
                    {
                        presenter.PostJoinRoom(roomNo, string.Empty);
                    }
                    //查找成功之后关掉查找面板
                    UIManager.Hide(findRoomPanel.gameObject);
                    return;
                }
            }
            UIAssistCanvasControl.ShowToast("未查询到该房间", ToastStyle.DEFAULT);
        };
    }
    /// <summary>
    /// 帮助点击
    /// </summary>
    public void HelpClick()
    {
        SceneManager.LoadScene("NewStrategy");
    }
    /// <summary>
    /// 点击创建房间
    /// </summary>
    public void ClickCreateRoom()
    {
        GameBackControl.setCurrentPanelInteface(creatRoomPanel);
        UIManager.Show(creatRoomPanel);
    }
    /// <summary>
    /// 关闭房间
    /// </summary>
    public void CloseCreatRoom()
    {
        UIManager.Hide(creatRoomPanel);
    }
    /// <summary>
    /// 查找房间
    /// </summary>
    public void FindRoomCkick()
    {
        GameBackControl.setCurrentPanelInteface(findRoomPanel);
        UIManager.Show(findRoomPanel);
    }
    /// <summary>
    /// 确定创建房间
    /// </summary>
    public void EnsureCreateRoom()
    {
        presenter.PostCreateRoom(creatRoomPanel.GetCreateRequest());   
    }
    /// <summary>
    /// 创建适配器
    /// </summary>
    public void CheckAdapter()
    {
        if (null == adapter)
        {
            // Built lazily and once; ReplaceRoomList and UpdateRoomList also call CheckAdapter, so
            // they work even before Start has run it.
            adapter = new DataAdapter<Room>("Prefab/RoomList/roomItem");
            adapter.SetItemClickListener(OnRoomItemClick);
            listview.SetAdapter(adapter);
        }
    }
    /// <summary>
    /// 返回房间戳
    /// </summary>
    public void BackClick()
    {
        // Only clears back navigation and asks the presenter to leave the area; the Home scene is
        // loaded in ExitArea, not here.
        GameBackControl.ClearLastPanel();
        //退出房间列表
        presenter.PostExitArea();
    }
    /// <summary>
    /// 快速加入房间
    /// </summary>
    public void QuickJoinRoomClick()
    {
        int index = 0;
        if (setRoomsType != null)
        {
            // Dropdown values above 6 fall back to 0, e.g. 7 sends 0 and 3 sends 3, and a missing
            // dropdown also sends 0.
            index = setRoomsType.value > 6 ? 0 : setRoomsType.value;
        }
        presenter.PostQuickJoinRoom(index);
    }

    /// <summary>
    /// 点击房间item
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="obj">Object.</param>
    private void OnRoomItemClick(int index, object o)
    {
        // Items that are not Room objects are ignored; the password branch mirrors the find
        // callback.
        Room room = o as Room;
        if (null != room)
        {
            // 判断房间是否加密
            if (room.NeedPwd)
            {
                roomNoCache = room.No;
                uiInputPasswordPanel.OpenClick();
            }
            else
            {
                presenter.PostJoinRoom(room.No, string.Empty);
            }
               
        }
    }
    private void ChangeTopTitle()
    {
        // 改变抬头的区域图
        string areaName = UIGameAreaPanel.areaType.ToString().ToLower();
        
        // The header sprite follows the area enum name in lower case, e.g. a member named ABC
        // loads Images/Roomlist/abc.
        string spritePath =  "Images/Roomlist/" + areaName;

        UIManager.ChangeImage(topTitle, spritePath);
    }
    /// <summary>
    /// 加入房间确定
    /// </summary>
    public void EnterPasswordClick()
    {
        string password = uiInputPasswordPanel.passwordInput.text;
        // An empty password is sent as six asterisks. roomNoCache holds the room last chosen
        // through a protected list item or find result.
        string pwd = password == string.Empty ? "******" : password;
        presenter.PostJoinRoom(roomNoCache, pwd);
    }
    /// <summary>
    /// 显示召集panel
    /// </summary>
    /// <param name="nickName">被召集人昵称</param>
    /// <param name="serviceId">被召集人服务器地区id</param>
    /// <param name="serviceLevel">被召集人服务器地区</param>
    public void ShowCallUpPanel(string serviceId, ServiceAreaType serviceLevel, int roomNo, int roomType, string nickName)
    {
        // Call-ups with an empty server id or nickname, or from an area other than
        // UIGameAreaPanel.areaType, are dropped; serviceId is used only for this check.
        if (string.IsNullOrEmpty(serviceId) || string.IsNullOrEmpty(nickName))
        {
            return;
        }

        if (serviceLevel == UIGameAreaPanel.areaType)
        {
            LoadCallUpPanel((int)serviceLevel, roomNo, roomType, nickName);
        }
    }
    /// <summary>
    /// 加载召集等待panel
    /// </summary>
    /// <param name="serviceLevel"></param>
    /// <param name="roomNo"></param>
    /// <param name="roomType"></param>
    /// <param name="nickName"></param>
    private void LoadCallUpPanel(int serviceLevel, int roomNo, int roomType, string nickName)
    {        
        // An existing popup is exited before a new one is created, and the field then points at
        // the new instance.
        if(callUpPanel != null)
        {
            callUpPanel.GetComponent<UICallUpPanel>().Exit();
        }
        
        Transform canvas = GameObject.Find("Canvas").transform;
        callUpPanel = GameObject.Instantiate(ResourcesUitls.GetInstance().LoadGameObject("Prefab/RoomList/UICallUpPanel"));
        callUpPanel.transform.SetParent(canvas);
        // Vector2.one converts to (1, 1, 0), so the popup sits one unit right and up from the
        // canvas origin.
        callUpPanel.transform.localPosition = Vector2.one;        
        callUpPanel.transform.localScale = Vector3.one;

        UICallUpPanel panel = callUpPanel.GetComponent<UICallUpPanel>();
        // Back navigation points at the popup only if the prefab carries a UICallUpPanel
        // component.
        if(panel != null)
        {
            GameBackControl.setCurrentPanelInteface(panel);
            panel.UpdataCallUpPanel(serviceLevel, roomNo, roomType, nickName);
            panel.Show();
        }
    }
    /// <summary>
    /// 下拉列表选择
    /// </summary>
    public void ChoiceType()
    {
        int value = setRoomsType.value;
        presenter.UpdateListByDropValue(value);
    }
    public void ReplaceRoomList(List<Room> rooms)
    {
        CheckAdapter();
        adapter.Replace(rooms);
    }

    public void UpdateRoomList()
    {
        CheckAdapter();
        adapter.NotifyDataChanged();
    }

    public void SwitchRoomScene()
    {
        LoadingAnimationScene.LoadNewScene("Prefab/UI/UILoadingScene");
        StartCoroutine(LoadingAnimationScene.BeginLoading("Room"));
    }

    public void ExitArea()
    {
        SceneManager.LoadScene("Home");
    }

    public void ShowToast(string content, ToastStyle style)
    {
        UIAssistCanvasControl.ShowToast(content, style);
    }

    public void Exit()
    {
        BackClick();
    }
}
