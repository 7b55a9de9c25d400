/*
 * Room setup panel for in-person games. The dropdown index picks a RoomType from TYPES, which
 * decides both the roles shown in roleItems and the numeric type GetRoomType() returns for the
 * server. The order of TYPES must match the dropdown's options. Exit hides the panel and clears
 * its back entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 面杀创建房间面板
/// </summary>
public class UICreatFaceRommPanel : MonoBehaviour, IBaseExit
{
    /// <summary>
    /// Indexed by choiceType.value, so entry 0 belongs to the first dropdown option.
    /// </summary>
    private static RoomType[] TYPES = new RoomType[]
    {
        RoomType.ROOM_TYPE_12_1,
        RoomType.ROOM_TYPE_6,
        RoomType.ROOM_TYPE_9,
        RoomType.ROOM_TYPE_12_2,
    };
    public Dropdown choiceType;
    public List<UIRoleItem> roleItems;

    void Start()
    {
        SetRoleItem();
    }

    /// <summary>
    /// Role lists per room: 12_1 has seer, witch, hunter, guard, 4 werewolves and 4 civilians,
    /// totalling 12. Room 6 has seer, guard, 2 werewolves and 2 civilians; room 9 has seer, witch,
    /// hunter, 3 and 3. Room 12_2 swaps the guard for the fool. An unlisted type gives an empty
    /// list.
    /// </summary>
    List<RoleCount> GetRoomType(RoomType roomType)
    {
        List<RoleCount> list = new List<RoleCount>();
        if (roomType == RoomType.ROOM_TYPE_12_1)
        {
            list.Add(new RoleCount(RoleType.SEER, 1));
            list.Add(new RoleCount(RoleType.WITCH, 1));
            list.Add(new RoleCount(RoleType.HUNTER, 1));
            list.Add(new RoleCount(RoleType.GUARD, 1));
            list.Add(new RoleCount(RoleType.WEREWOLF, 4));
            list.Add(new RoleCount(RoleType.CIVILIAN, 4));
        }
        else if (roomType == RoomType.ROOM_TYPE_6)
        {
            list.Add(new RoleCount(RoleType.SEER, 1));
            list.Add(new RoleCount(RoleType.GUARD, 1));
            list.Add(new RoleCount(RoleType.WEREWOLF, 2));
            list.Add(new RoleCount(RoleType.CIVILIAN, 2));
        }
        else if (roomType == RoomType.ROOM_TYPE_9)
        {
            list.Add(new RoleCount(RoleType.SEER, 1));
            list.Add(new RoleCount(RoleType.WITCH, 1));
            list.Add(new RoleCount(RoleType.HUNTER, 1));
            list.Add(new RoleCount(RoleType.WEREWOLF, 3));
            list.Add(new RoleCount(RoleType.CIVILIAN, 3));
        }
        else if (roomType == RoomType.ROOM_TYPE_12_2)
        {
            list.Add(new RoleCount(RoleType.SEER, 1));
            list.Add(new RoleCount(RoleType.WITCH, 1));
            list.Add(new RoleCount(RoleType.HUNTER, 1));
            list.Add(new RoleCount(RoleType.FOOL, 1));
            list.Add(new RoleCount(RoleType.WEREWOLF, 4));
            list.Add(new RoleCount(RoleType.CIVILIAN, 4));
        }
        return list;
    }

    /// <summary>
    /// 设置角色信息
    /// </summary>
    void SetRoleItem()
    {
        // One slot per role kind; slots beyond the list get null. Example: switching from 12_1
        // (six kinds) to room 6 (four kinds) fills slots 0 to 3 and passes null to slots 4 and 5.
        List<RoleCount> roleCounts = GetRoomType(TYPES[choiceType.value]);
        if (roleItems != null)
        {
            int roleItemCount = roleItems.Count;

            for (int i = 0; i < roleItemCount; i++)
            {
                if (i <= roleCounts.Count - 1)
                {
                    roleItems[i].SetRoleItem(roleCounts[i]);
                }
                else
                {
                    roleItems[i].SetRoleItem(null);
                }
            }
        }
    }

    /// <summary>
    /// 请求服务器房间类型
    /// </summary>
    public int GetRoomType()
    {
        // Maps the chosen type to the server code: 6 to 1, 9 to 3, 12_1 to 5 and 12_2 to 6. The
        // starting value of 5 remains only for a type the switch does not list.
        int choice = choiceType.value;
        RoomType roomType = TYPES[choice];

        int result = 5;
        switch (roomType)
        {
            case RoomType.ROOM_TYPE_6:
                result = 1;
                break;
            case RoomType.ROOM_TYPE_9:
                result = 3;
                break;
            case RoomType.ROOM_TYPE_12_1:
                result = 5;
                break;
            case RoomType.ROOM_TYPE_12_2:
                result = 6;
                break;
        }

        return result;
    }

    /// <summary>
    /// Dropdown change handler; rebuilds the role slots for the new choice.
    /// </summary>
    public void ChoiceType()
    {
        SetRoleItem();
    }

    public void CancelClick()
    {
        GameBackControl.ClearLastPanel();
        gameObject.SetActive(false);
    }

    public void Exit()
    {
        CancelClick();
    }
}
