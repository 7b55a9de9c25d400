/*
 * Drives the create-room form. The dropdown index picks a room type from TYPES and a display name
 * from TYPE_NAMES. A fixed role list for that type fills the UIRoleItem slots as a preview, once
 * in Start and again on each ChoiceType call. GetCreateRequest packs the password flag, password,
 * name and type into one RoomCreateRequest. CancelClick and Exit both empty the two fields, clear
 * the back-navigation entry and deactivate the object, so a reopened form starts blank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间界面窗口
/// </summary>
public class UICreatRoomPanel : MonoBehaviour,IBaseExit
{
    /// <summary>
    /// 房间类型
    /// </summary>
    public Dropdown choiceType;
    /// <summary>
    /// 房间名字
    /// </summary>
    public InputField roomName;
    /// <summary>
    /// 房间密码
    /// </summary>
    public InputField roomPwd;
    /// <summary>
    /// 职业
    /// </summary>
    public List<UIRoleItem> roleItems;
    /// <summary>
    /// 显示类型
    /// </summary>
    private static string[] TYPE_NAMES = { "12人预女猎守场（标准）", "6人快速场", "6人快速场（可插麦）", "9人欢乐场", "9人欢乐场（可插麦）", "12人预女猎白场" };
    /// <summary>
    /// 房间类型数组
    /// </summary>
    private static RoomType[] TYPES = { RoomType.ROOM_TYPE_12_1, RoomType.ROOM_TYPE_6, RoomType.ROOM_TYPE_6_1, RoomType.ROOM_TYPE_9, RoomType.ROOM_TYPE_9_1, RoomType.ROOM_TYPE_12_2 };

    private void Start()
    {
        SetRoleItem();
    }
    /// <summary>
    /// 获取角色数组
    /// </summary>
    /// <param name="roomType"></param>
    /// <returns></returns>
    private List<RoleCount> GetRoomType(RoomType roomType)
    {
        // Returns the fixed role mix for a room type, and the counts add up to the player count in
        // the type, e.g. 12_1 gives 1+1+1+1+4+4 = 12 and 9 gives 1+1+1+3+3 = 9. A type not listed
        // yields an empty list, which blanks every slot. This is separate from the parameterless
        // GetRoomType, which returns the selected RoomType.
        List<RoleCount> roleCounts = new List<RoleCount>();
        switch (roomType)
        {
            case RoomType.ROOM_TYPE_12_1:
                roleCounts.Add(new RoleCount(RoleType.SEER, 1));
                roleCounts.Add(new RoleCount(RoleType.WITCH, 1));
                roleCounts.Add(new RoleCount(RoleType.HUNTER, 1));
                roleCounts.Add(new RoleCount(RoleType.GUARD, 1));
                roleCounts.Add(new RoleCount(RoleType.WEREWOLF, 4));
                roleCounts.Add(new RoleCount(RoleType.CIVILIAN, 4));
                break;
            // Both 6-player types, and below them both 9-player types, get the same roles here.
            case RoomType.ROOM_TYPE_6:
            case RoomType.ROOM_TYPE_6_1:
                roleCounts.Add(new RoleCount(RoleType.SEER, 1));
                roleCounts.Add(new RoleCount(RoleType.GUARD, 1));
                roleCounts.Add(new RoleCount(RoleType.WEREWOLF, 2));
                roleCounts.Add(new RoleCount(RoleType.CIVILIAN, 2));
                break;
            case RoomType.ROOM_TYPE_9:
            case RoomType.ROOM_TYPE_9_1:
                roleCounts.Add(new RoleCount(RoleType.SEER, 1));
                roleCounts.Add(new RoleCount(RoleType.WITCH, 1));
                roleCounts.Add(new RoleCount(RoleType.HUNTER, 1));
                roleCounts.Add(new RoleCount(RoleType.WEREWOLF, 3));
                roleCounts.Add(new RoleCount(RoleType.CIVILIAN, 3));
                break;
            case RoomType.ROOM_TYPE_12_2:
                roleCounts.Add(new RoleCount(RoleType.SEER, 1));
                roleCounts.Add(new RoleCount(RoleType.WITCH, 1));
                roleCounts.Add(new RoleCount(RoleType.HUNTER, 1));
                roleCounts.Add(new RoleCount(RoleType.FOOL, 1));
                roleCounts.Add(new RoleCount(RoleType.WEREWOLF, 4));
                roleCounts.Add(new RoleCount(RoleType.CIVILIAN, 4));
                break;
        }
        return roleCounts;
    }
    /// <summary>
    /// 设置职业
    /// </summary>
    private void SetRoleItem()
    {
        // choiceType.value indexes TYPES directly, so the dropdown options must be in the same
        // order and no more numerous than TYPES.
        List<RoleCount> roleCounts = GetRoomType(TYPES[choiceType.value]);
        if(null != roleItems)
        {
            int roleCount = roleItems.Count;
            for(int  i = 0;i< roleCount; i++)
            {
                // Slot i shows role entry i, and slots past the end of the list get null and show
                // the empty placeholder; e.g. a 9-player type has 5 entries, so with six slots
                // slot 5 is blanked.
                if(i <= roleCounts.Count - 1)
                {
                    roleItems[i].SetRoleItem(roleCounts[i]);
                }else
                {
                    roleItems[i].SetRoleItem(null);
                }
            }
        }
    }
    /// <summary>
    /// 检查密码
    /// </summary>
    /// <returns></returns>
    public bool NeedPwd()
    {
        return !string.IsNullOrEmpty(roomPwd.text);
    }
    /// <summary>
    /// 获取密码
    /// </summary>
    /// <returns></returns>
    public string Pwd()
    {
        // An empty field yields null rather than an empty string, matching NeedPwd returning
        // false.
        return string.IsNullOrEmpty(roomPwd.text) ? null : roomPwd.text;
    }
    /// <summary>
    /// 获取房间名字
    /// </summary>
    /// <returns></returns>
    public string RoomName()
    {
        // A blank name falls back to the selected type's display name.
        if(roomName.text != string.Empty)
        {
            return roomName.text;
        }
        else
        {
            return GetTypeNameByChoice();
        }
    }
    /// <summary>
    /// 获取房间类型
    /// </summary>
    /// <returns></returns>
    public RoomType GetRoomType()
    {
        int index = choiceType.value;
        return TYPES[index];
    }
    /// <summary>
    /// 选择类型
    /// </summary>
    public void ChoiceType()
    {
        SetRoleItem();
    }
    /// <summary>
    /// 获取类型名字
    /// </summary>
    /// <returns></returns>
    public string GetTypeNameByChoice()
    {
        //根据选择房间类型返回
        int index = choiceType.value;
        // Uses the same dropdown index as TYPES, so the two arrays must stay in matching order.
        return TYPE_NAMES[index];
    }

    /// <summary>
    /// 取消创建房间
    /// </summary>
    public void CancelClick()
    {
        roomName.text = string.Empty;
        roomPwd.text = string.Empty;
        // Drops the back-navigation entry that UIRoomListPanel.ClickCreateRoom registered, then
        // deactivates the object directly rather than through UIManager.
        GameBackControl.ClearLastPanel();
        gameObject.SetActive(false);
    }
  
    /// <summary>
    /// 创建房间参数
    /// </summary>
    /// <returns></returns>
    public RoomCreateRequest GetCreateRequest()
    {
        // Reads the current field and dropdown values on each call; NeedPwd and Pwd read the same
        // field, so the flag is true exactly when the password is non-null.
        return new RoomCreateRequest(NeedPwd(), Pwd(), RoomName(), GetRoomType());
    }
    public void Exit()
    {
        CancelClick();
    }
}
/// <summary>
/// Pairs a role type with how many players hold it; GetRoomType builds these and UIRoleItem
/// displays them.
/// </summary>
public class RoleCount
{
    /// <summary>
    /// 角色类型
    /// </summary>
    private RoleType type;
    /// <summary>
    /// 角色数量
    /// </summary>
    private int count;
    public RoleCount(RoleType type,int count)
    {
        this.Type = type;
        this.Count = count;
    }

    public RoleType Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    public int Count
    {
        get
        {
            return count;
        }

        set
        {
            count = value;
        }
    }
}
