using MELVANIA.Event;
using UnityEngine;

public class MessageHandler
{
    private const int ROLE_MESSAGE_CHANGE_RESPONSE = 2321;

    public static void Handler(int cmdId, BaseResponse response)
    {
        // login response
        if (cmdId == (int)CMDID.LOGIN_RESPONSE || cmdId == (int)CMDID.REGISTER_RESPONSE || cmdId == (int)CMDID.UPDATE_SHARE_CODE_RESPONSE)
        {
            LoginResponse loginResponse = response as LoginResponse;
            if (loginResponse != null)
            {
                GameDataManager.GetInstance().CurrentPlayer = loginResponse.Player;
                GameDataManager.GetInstance().ShowFirstPay = loginResponse.Player.PayAmount <= 0;
                SaveLogin(loginResponse);
            }
        }
        else if (cmdId == (int)CMDID.CHANGE_SKIN_RESPONSE)
        {
            PlayerSkinReceive skinReceive = response as PlayerSkinReceive;
            GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId = skinReceive.ChoiceSkin;
        } 
        else if (cmdId == (int)CMDID.ROOM_LIST_RESPONSE)
        {
            RoomListReceive listRceive = response as RoomListReceive;
            if (listRceive != null)
            {
                GameDataManager.GetInstance().RoomList = listRceive.Rooms;
            }
        }
        else if (cmdId == (int)CMDID.CREATE_PASSWORD_ROOM_RESPONSE || cmdId == (int)CMDID.ENTER_PASSWORD_ROOM_RESPONSE || cmdId == (int)CMDID.FAST_START_RESPONSE ||
            cmdId == (int)CMDID.STARTGAME_STARTMATCH_RESPONSE)
        {
            RoomOpreateResponse roomActionRes = response as RoomOpreateResponse;
            if (roomActionRes != null)
            {
                GameDataManager.GetInstance().CurrentRoom = roomActionRes.Room;
            }
        }
        else if (cmdId == (int)CMDID.ROOM_DATA_UPDATE)
        {
            UpdateRoomItemData(response);
        }
        else if (cmdId == (int)CMDID.ROOM_DATA_DESTROY)
        {
            DestroyRoomItem(response);
        }
        else if (cmdId == (int)CMDID.LEAVE_ROOM_RESPONSE)
        {
            GameDataManager.GetInstance().RoomList = null;
        }
        else if (cmdId == (int)CMDID.EXIT_PASSWORD_ROOM_RESPONSE)
        {
            GameDataManager.GetInstance().CurrentRoom = null;
        }
        else if (cmdId == (int)CMDID.RECEIVE_PACKAGE_PROP_RESPONSE)
        {
            PlayerPackageReceive packageReceive = response as PlayerPackageReceive;
            if (packageReceive != null)
            {
                GameDataManager.GetInstance().PackageList = packageReceive.PackagePropList;
            }
        }
        else if (cmdId == (int)CMDID.RECEIVE_SHARED_CODE_RESPONSE)
        {
            InviteResultReceive result = response as InviteResultReceive;
            if (result != null)
            {
                GameDataManager.GetInstance().CanReceivedCode = result.CanReceivedCode;
                GameDataManager.GetInstance().AlreadyReceivedCodes = result.AlreadyReceivedCodes;
                GameDataManager.GetInstance().Schedules = result.Schedules;
            }
        }
        else if (cmdId == ROLE_MESSAGE_CHANGE_RESPONSE)
        {
            RoleMessegeChangeReceive receive = response as RoleMessegeChangeReceive;
            if (receive != null)
            {
                GameDataManager.GetInstance().RoleListCache = receive;
            }
        }

        EventBus.GetDefault().Post(cmdId, response);
    }

    private static void SaveLogin(LoginResponse login)
    {
        Player player = login.Player;
        if (player != null)
        {
            if (player.LoginStatus == (int)PlayerStatus.ON_LINE)
            {
                GuideUtils.guideList = player.GuideList;

                string userName = player.NickName;
                string userToken = player.Token;

                if (string.IsNullOrEmpty(userName))
                {
                    PlayerPrefs.SetString("login_name_key", string.Empty);
                }
                else
                {
                    PlayerPrefs.SetString("login_name_key", userName);
                }

                if (string.IsNullOrEmpty(userToken))
                {
                    PlayerPrefs.SetString("login_token_key", string.Empty);
                }
                else
                {
                    PlayerPrefs.SetString("login_token_key", userToken);
                }
                PlayerPrefs.Save();
            }
        }
    }

    private static void DestroyRoomItem(BaseResponse response)
    {
        RoomOpreateResponse roomActionRes = response as RoomOpreateResponse;
        if (roomActionRes != null)
        {
            Room room = roomActionRes.Room;
            int count = GameDataManager.GetInstance().RoomList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                Room temp = GameDataManager.GetInstance().RoomList[i];
                if (temp.No == room.No)
                {
                    GameDataManager.GetInstance().RoomList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    private static void UpdateRoomItemData(BaseResponse response)
    {
        RoomOpreateResponse roomActionRes = response as RoomOpreateResponse;
        if (roomActionRes != null)
        {
            Room room = roomActionRes.Room;

            bool update = false;
            for (int i = 0, count = GameDataManager.GetInstance().RoomList.Count; i < count; i++)
            {
                Room temp = GameDataManager.GetInstance().RoomList[i];
                if (temp.No == room.No)
                {
                    GameDataManager.GetInstance().RoomList[i] = room;
                    update = true;
                    break;
                }
            }

            if (!update)
            {
                GameDataManager.GetInstance().RoomList.Add(room);
            }
        }
    }
}
