using System;
using MELVANIA.Net;

/// <summary>
/// 战斗操作广播响应类.
/// </summary>
public class BattleActionReceive : BaseReceive
{
    //战斗行动
    private BattleAction action;
    /// <summary>
    /// 战斗操作广播响应构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public BattleActionReceive(Protocol p) : base(p) { }
    /// <summary>
    /// 战斗行动.
    /// </summary>
    public BattleAction Action
    {
        get
        {
            return action;
        }

        set
        {
            action = value;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // BattleAction decides from its type and status how many more bytes to read.
        action = new BattleAction(buffer);
    }
}
