using System;
using MELVANIA.Net;

/// <summary>
/// 战斗节点响应类.
/// </summary>
public class BattleNodeReceive : BaseReceive
{
    //战斗节点数据对象
    private BattleNode node;
    /// <summary>
    /// 战斗响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public BattleNodeReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 战斗节点数据对象.
    /// </summary>
    public BattleNode Node
    {
      get
      {
        return node;
      }
    }
    public override void Convert(ByteBuffer buffer)
    {
      // BattleNode reads the rest of the body itself, so the field layout is defined there.
      node = new BattleNode(buffer);
    }
}
