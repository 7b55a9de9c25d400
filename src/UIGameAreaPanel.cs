/*
 * Area selection panel. Each button sends JOIN_SERVICE_AREA with an area number; on a SUCCESS
 * reply from EventBus, the area is stored in the static areaType and the RoomList scene loads.
 * Shades cover areas above the player's level and are refreshed at Start and on every player
 * update.
 */
using UnityEngine;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine.SceneManagement;

/// <summary>
/// 面杀服务器区域选择面板
/// </summary>
public class UIGameAreaPanel : MonoBehaviour
{

    public GameObject highareaShade;
    public GameObject godareaShade;
    public GameObject commpetitionshade;

    /// <summary>
    /// Area sent in the last request, read by the reply handler to know which area was asked for.
    /// </summary>
    private int areaInt;
    /// <summary>
    /// Static, so the chosen area outlives this panel when the RoomList scene replaces it.
    /// </summary>
    public static ServiceAreaType areaType;

    /// <summary>
    /// Minimum levels: a shade shows while the player's level is below its value. Example: level 6
    /// unlocks the high area but leaves god (8) and competition (20) covered.
    /// </summary>
    private int highareaHint = 5;
    private int godareaHint = 8;
    private int commpetitionHint = 20;

    void Start()
    {
        EventBus.GetDefault().Register(this);
        PlayerLevelHint();
    }

    void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
    }

    [Subscribe(CMD.JOIN_SERVICE_AREA)]
    public void ReceiveInResponse(CommonResponse response)
    {
        // On failure nothing happens and areaType keeps its previous value.
        if (response.Code == CodeType.SUCCESS)
        {
            areaType = (ServiceAreaType)areaInt;
            JoinRoomList();
        }
    }

    /// <summary>
    /// 请求加入区域信息
    /// </summary>
    private void PostJoinArea(ServiceAreaType area)
    {
        areaInt = (int)area;
        ServerCore.Send(CMD.JOIN_SERVICE_AREA, ByteBuffer.AllocateInt(areaInt), true);
    }

    public void NewAreaClick()
    {
        PostJoinArea(ServiceAreaType.MENG_XIN);
    }

    public void HighAreaClick()
    {
        PostJoinArea(ServiceAreaType.JIN_JIE);
    }

    public void GodAreaClick()
    {
        PostJoinArea(ServiceAreaType.DA_SHEN);
    }

    public void CompetitionAreaClick()
    {
        PostJoinArea(ServiceAreaType.BO_YI);
    }

    #region 事件处理

    [Subscribe(CMD.RECEIVE_PLAYER_UPDATE)]
    public void ReceivePlayerUpdate(LoginResponse response)
    {
        Player player = response.Player;

        DCAccount.setLevel(player.Level);
        DCCoin.setCoinNum(player.DiamondCount, "网杀币");

        PlayerLevelHint();
    }
    #endregion

    public void PlayerLevelHint()
    {
        int playerLevel = GameDataManager.GetInstance().CurrentPlayer.Level;
        OpenAreaHint(playerLevel);
    
    }

    void OpenAreaHint(int playerLevel)
    {
        highareaShade.SetActive(playerLevel < highareaHint);
        godareaShade.SetActive(playerLevel < godareaHint);
        commpetitionshade.SetActive(playerLevel < commpetitionHint);
    }

    public void LevelHint(int level)
    {
        UIAssistCanvasControl.ShowToast(level + "级开放");
    }

    void JoinRoomList()
    {
        SceneManager.LoadScene("RoomList");
    }
}
