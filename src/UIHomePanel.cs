/*
 * Lobby screen controller. Start asks the server whether to show the gift-code button and
 * registers this as the current back view. It also refreshes diamonds and the head image and
 * subscribes to EventBus and ServerCore.OnResult; OnDestroy undoes both subscriptions and clears
 * GameBackControl's panels. Room creation sends the chosen room code, and search sends the typed
 * number. A SUCCESS reply to either closes that panel and loads the Room scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine.SceneManagement;

public class UIHomePanel : MonoBehaviour, IBaseExit
{
    public Text diamondCount;
    public UIMenuPanel menuPanel;
    public UIExitGamePanel exitGamePanel;
    public Image userHead;
    public GameObject firstPayBtn;
    public UICreatFaceRommPanel creatFaceRoomPanel;
    public UIFindFaceRoomPanel findFaceRoomPanel;
    public GameObject CDK;

    void Start()
    {
        ServerCore.Send(CMD.WHETHER_SHOW_CDK, true);
        GameBackControl.setCurrentViewInteface(this);
        GameBackControl.isHomeScene = true;//true表示是在大厅，flase表示在游戏
        PlayerUpdate();
        PlayerPrefs.SetInt("scene", 2);
        EventBus.GetDefault().Register(this);
        ChangeUserHead();
        IsShowFirstPay();
        AudioController.Instance.StopPlayAudio();
        SetupPanel();
        //-------------打点---------------
        GuideUtils.GeTCompleteBoot(GuideType.HOME, 5);
        // HideFirstPay runs on every ServerCore result until OnDestroy removes it.
        ServerCore.OnResult += this.HideFirstPay;
    }

    void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
        ServerCore.OnResult -= this.HideFirstPay;
        GameBackControl.ClearPanel();
    }

    void SetupPanel()
    {
        // The search panel does not contact the server itself; this callback forwards its room
        // number to PostJoinFaceRoom.
        findFaceRoomPanel.OnEnsureClick = delegate (string roomNo) {

            PostJoinFaceRoom(roomNo);
        };
    }

    public void HideFirstPay()
    {
        firstPayBtn.SetActive(false);
    }

    void IsShowFirstPay()
    {
        bool isShow = GameDataManager.GetInstance().ShowFirstPay;
        firstPayBtn.SetActive(isShow);

    }

    public void PayClick()
    {
        UIAssistCanvasControl.ShowPay();
    }

    /// <summary>
    /// 打开创建房间界面
    /// </summary>
    public void CreatFaceRoomClick()
    {
        UIManager.Show(creatFaceRoomPanel);
        GameBackControl.setCurrentPanelInteface(creatFaceRoomPanel);
    }

    /// <summary>
    /// 打开搜索房间界面
    /// </summary>
    public void FindFaceRoomClick()
    {
        UIManager.Show(findFaceRoomPanel);
        GameBackControl.setCurrentPanelInteface(findFaceRoomPanel);
    }

    #region 事件处理
    [Subscribe(CMD.RECEIVE_PLAYER_UPDATE)]
    public void ReceivePlayerUpdate(LoginResponse response)
    {
        Player player = response.Player;

        DCAccount.setLevel(player.Level);
        DCCoin.setCoinNum(player.DiamondCount, "网杀币");

        PlayerUpdate();
    }

    [Subscribe(CMD.RECEIVE_PLAYER_SKIN)]
    public void ReceivePlayerSkin(PlayerSkinReceive receive)
    {
        ChangeUserHead();

        menuPanel.ChangeUserHead();

    }

    [Subscribe(CMD.WHETHER_SHOW_CDK)]
    public void ReceiveWhetherShowCDK(ReceiveShowCDK receive)
    {
        //0表示不能领取，1表示可以领取
        // Any value other than 1 hides the gift-code button.
        bool isShow = receive.IsShow == 1;
        CDK.SetActive(isShow);
    }


    [Subscribe(CMD.RECEIVE_BUDDY_LIST)]
    public void BuddyList(BuddyListReceive receive)
    {
        List<BuddyList> buddyList = receive.BuddyList;
    }
    #endregion
    private void PlayerUpdate()
    {
        diamondCount.text = GameDataManager.GetInstance().CurrentPlayer.DiamondCount.ToString();//菜单里的钻石

        menuPanel.PlayerUpdate();
    }

    /// <summary>
    /// A null skin id leaves the current head image.
    /// </summary>
    void ChangeUserHead()
    {
        string skinID = GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId;
        if (skinID != null)
        {
            string path = ChoiseSkin.ChageSkinPath(skinID, SkinType.USER_HEAD);
            UIManager.ChangeImage(userHead, path);
        }
    }

    public void PostCreatFaceRoom()
    {
        // Sends the code from creatFaceRoomPanel.GetRoomType(), for example 1 for ROOM_TYPE_6, to
        // the game server.
        SocketManager.GetInstance().Send(SocketConstant.GAME_SERVER, CMD.CREAT_FACEKILL_ROOM, ByteBuffer.AllocateObjects(creatFaceRoomPanel.GetRoomType()));
    }

    public void PostJoinFaceRoom(string roomNo)
    {
        SocketManager.GetInstance().Send(SocketConstant.GAME_SERVER, CMD.JOIN_FACEKILL_ROOM, ByteBuffer.AllocateObjects(roomNo));
    }

    [Subscribe(CMD.CREAT_FACEKILL_ROOM)]
    public void ReceiveCreatFaceRoom(CommonResponse response)
    {
        // A failed create reply shows nothing, unlike the join reply, which toasts its message.
        if (response.Code == CodeType.SUCCESS)
        {
            creatFaceRoomPanel.Exit();

            SwitchRoomScene();
        }
    }

    [Subscribe(CMD.JOIN_FACEKILL_ROOM)]
    public void ReceiveJoinFaceRoom(CommonResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            findFaceRoomPanel.Exit();

            SwitchRoomScene();
        }
        else
        {
            UIAssistCanvasControl.ShowToast(response.Message);
        }
    }

    /// <summary>
    /// The back action on the lobby opens the exit confirmation and registers it as the current
    /// panel with GameBackControl.
    /// </summary>
    public void Exit()
    {
        if (exitGamePanel != null)
        {
            UIManager.Show(exitGamePanel);
            GameBackControl.setCurrentPanelInteface(exitGamePanel);
        }
    }

    public void SwitchRoomScene()
    {
        SceneManager.LoadScene("Room");
    }
}
