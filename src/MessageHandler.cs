/*
 * Receives each server response by command id, updates the shared GameDataManager state for the
 * commands it knows, then posts the response on the event bus under the same id. The state is
 * updated before the post, so event listeners already see the new player, room or package data.
 * Login-type responses also save the nickname and token to preferences, where a later token login
 * reads them. Room-list changes replace or remove entries matched by room number.
 */
using MELVANIA.Event;
using UnityEngine;

public class MessageHandler
{
    public static void Handler(int cmdId, BaseResponse response)
    {
        // login response
        if (cmdId == CMD.LOGIN || cmdId == CMD.COMPLETION || cmdId == CMD.RECEIVE_PLAYER_UPDATE)
        {
            // Login, completion and player-update responses all use LoginResponse; a response of
            // another type, or one without a player, leaves the state unchanged.
            LoginResponse loginResponse = response as LoginResponse;
            if (loginResponse != null && loginResponse.Player != null)
            {
                GameDataManager.GetInstance().CurrentPlayer = loginResponse.Player;
                // The first-purchase offer is shown only while the player's paid amount is zero or
                // less.
                GameDataManager.GetInstance().ShowFirstPay = loginResponse.Player.PayAmount <= 0;
                SaveLogin(loginResponse);
            }
        }
        else if (cmdId == CMD.RECEIVE_PLAYER_SKIN)
        {
            PlayerSkinReceive skinReceive = response as PlayerSkinReceive;
            // Only the chosen skin id changes; the rest of the player object stays as it was.
            GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId = skinReceive.ChoiceSkin;
        } 
        else if (cmdId == CMD.RECEIVE_ROOM_LIST)
        {
            RoomListReceive listRceive = response as RoomListReceive;
            if (listRceive != null)
            {
                // The list from the server replaces the cached list as a whole; later room-item
                // and room-destroy messages edit this same list.
                GameDataManager.GetInstance().RoomList = listRceive.Rooms;
            }
        }
        else if (cmdId == CMD.CREATE_ROOM || cmdId == CMD.RECEIVE_OFFLINE_ROOM || cmdId == CMD.QUICK_JOIN_ROOM ||
            cmdId == CMD.JOIN_CALL_UP_ROOM)
        {
            RoomOpreateResponse roomActionRes = response as RoomOpreateResponse;
            if (roomActionRes != null)
            {
                // Create, offline, quick join and call-up join each report the room the player is
                // now in.
                GameDataManager.GetInstance().CurrentRoom = roomActionRes.Room;
            }
        }
        else if (cmdId == CMD.RECEIVE_ROOM_ITEM)
        {
            UpdateRoomItemData(response);
        }
        else if (cmdId == CMD.RECEIVE_ROOM_DESTROY)
        {
            DestroyRoomItem(response);
        }
        else if (cmdId == CMD.EXIT_SERVICE_AREA)
        {
            // Leaving the service area drops the cached room list.
            GameDataManager.GetInstance().RoomList = null;
        }
        else if (cmdId == CMD.EXIT_ROOM)
        {
            GameDataManager.GetInstance().CurrentRoom = null;
        }
        else if (cmdId == CMD.RECEIVE_PLAYER_PACKAGE)
        {
            PlayerPackageReceive packageReceive = response as PlayerPackageReceive;
            if (packageReceive != null)
            {
                GameDataManager.GetInstance().PackageList = packageReceive.PackagePropList;
            }
        }
        else if (cmdId == CMD.RECEIVE_INVITE_RESULT)
        {
            InviteResultReceive result = response as InviteResultReceive;
            if (result != null)
            {
                GameDataManager.GetInstance().CanReceivedCode = result.CanReceivedCode;
                GameDataManager.GetInstance().AlreadyReceivedCodes = result.AlreadyReceivedCodes;
                GameDataManager.GetInstance().Schedules = result.Schedules;
            }
        }
        else if (cmdId == CMD.RECEIVE_ROLE_MESSEGE_CHANGE)
        {
            RoleMessegeChangeReceive receive = response as RoleMessegeChangeReceive;
            if (receive != null)
            {
                GameDataManager.GetInstance().RoleListCache = receive;
            }
        }

        // The post happens for every command, including unknown ones and those whose response
        // failed the type check.
        EventBus.GetDefault().Post(cmdId, response);
    }

    private static void SaveLogin(LoginResponse login)
    {
        Player player = login.Player;
        if (player != null)
        {
            // The name and token are saved only for players reported online; other statuses leave
            // the stored login data as it was.
            if (player.LoginStatus == (int)PlayerStatus.ON_LINE)
            {
                GuideUtils.guideList = player.GuideList;

                string userName = player.NickName;
                string userToken = player.Token;

                // Null and empty both store an empty string, which In later reads back and sends
                // as the token.
                if (string.IsNullOrEmpty(userName))
                {
                    PlayerPrefs.SetString(GameConstant.PrefsKey.LOGIN_NAME_KEY, string.Empty);
                }
                else
                {
                    PlayerPrefs.SetString(GameConstant.PrefsKey.LOGIN_NAME_KEY, userName);
                }

                if (string.IsNullOrEmpty(userToken))
                {
                    PlayerPrefs.SetString(GameConstant.PrefsKey.LOGIN_TOKEN_KEY, string.Empty);
                }
                else
                {
                    PlayerPrefs.SetString(GameConstant.PrefsKey.LOGIN_TOKEN_KEY, userToken);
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
            // Scans from the end and removes only the first match it finds, which is the last room
            // with that number.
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
            // Example: a room with No 5 already at index 2 is overwritten in place; if no room has
            // No 5 it is appended, so this path never adds a second entry for 5.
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
