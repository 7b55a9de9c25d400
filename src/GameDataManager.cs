/*
 * Holds the client-side game state received from the server: the current player, package and store
 * lists, invite-code progress, the current room and the room list. A single instance is created
 * lazily through the nested Inner class and shared through GetInstance. MessageHandler fills the
 * properties as responses arrive, and Clear resets all of them.
 */
using System.Collections.Generic;

public class GameDataManager
{
    private static class Inner
    {
        internal static GameDataManager INSTANCE = new GameDataManager();
    }

    private GameDataManager()
    {

    }

    public Player CurrentPlayer { get; set; }

    public List<PackageProp> PackageList { get; set; }

    public List<StoreProp> StoreList { get; set; }

    public int CanReceivedCode { get; set; } // 可领取入库码的数量

    public List<int> AlreadyReceivedCodes { get; set; } //已经领取了的入库码（1，2，3中的一个或多个）

    public List<int> Schedules { get; set; } //三个条件满足情况的列表（值为的0或者1）

    public bool ShowFirstPay { get; set; } // 首充优惠
   
    // 当前房间数据
    public Room CurrentRoom { get; set; }
   
    public List<Room> RoomList { get; set; }

    public RoleMessegeChangeReceive RoleListCache { get; set; }
    
    /// <summary>
    /// Resets only the player; unlike Clear, it leaves all other state as it was.
    /// </summary>
    public void Initialize()
    {
        CurrentPlayer = null;
    }

    public void Clear()
    {
        CurrentPlayer = null;
        PackageList = null;
        StoreList = null;
        CanReceivedCode = 0;
        AlreadyReceivedCodes = null;
        Schedules = null;
        CurrentRoom = null;
        RoomList = null;
        RoleListCache = null;
    }

    public static GameDataManager GetInstance()
    {
        return Inner.INSTANCE;
    }

    public bool IsHaveProp(string itemId)
    {
        List<PackageProp> props = PackageList;
        // A null package list counts as owning nothing; otherwise the first item with a matching
        // id returns true.
        if (props != null)
        {
            for (int i = 0, length = props.Count; i < length; i++)
            {
                if (props[i].ItemId == itemId)
                {
                    return true;
                }
            }

            return false;
        }

        return false;
    }
}
