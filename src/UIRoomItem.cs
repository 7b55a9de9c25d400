/*
 * Renders one row of the room list from a Room handed in as object through SetData, and asks for
 * click events.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 房间item
/// </summary>
public class UIRoomItem : UIListViewItem
{
    public Text roomNum;
    public Text roomName;
    public Text boyNum;
    public Text girlNum;
    public Image status;
    public override bool NeedClickEvent()
    {
        return true;
    }
    public override void SetData(object data)
    {
        Room room = (Room)data;
        SetRoom(room);
    }
    private void SetRoom(Room room)
    {
        // The 000 format pads to at least three digits, e.g. room 7 shows 007 while room 1234
        // stays 1234.
        roomNum.text = room.No.ToString("000");
        roomName.text = room.Name.ToString();
        boyNum.text = room.ManCount.ToString();
        girlNum.text = room.WomanCount.ToString();
        // Rooms in progress or readying show the gaming badge, and every other status shows
        // waiting.
        if(room.Status == BattleStatus.ING || room.Status == BattleStatus.READY)
        {
            status.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Roomlist/gaming");
        }else
        {
            status.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Roomlist/waiting");
        }
    }
}
