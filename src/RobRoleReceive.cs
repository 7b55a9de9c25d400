using System;
using MELVANIA.Net;


/// <summary>
/// 抢身份接收.
/// </summary>
public class RobRoleReceive : BaseReceive
{
    //买身份玩家
    private int buyUserty;
    //道具Id
    private string itemId;
    //价格
    private int price;
    /// <summary>
    /// 战斗响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public RobRoleReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 买身份玩家
    /// </summary>
    public int BuyUserty
    {
      get
      {
        return buyUserty;
      }
    }

    /// <summary>
    /// 道具Id.
    /// </summary>
    public string ItemId
    {
      get
      {
        return itemId;
      }
    }

    /// <summary>
    /// 价格.
    /// </summary>
    public int Price
    {
      get
      {
        return price;
      }
    }

    /// <summary>
    /// Wire order is int buyer, string item id, int price.
    /// </summary>
    public override void Convert(ByteBuffer buffer)
    {
        buyUserty = buffer.ReadInt();
        itemId = buffer.ReadString();
        price = buffer.ReadInt();
    }
}
