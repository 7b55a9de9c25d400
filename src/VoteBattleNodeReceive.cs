using System;
using MELVANIA.Net;

/// <summary>
/// 投票战斗action广播响应.
/// </summary>
public class VoteBattleNodeReceive : BaseReceive
{
    //投票战斗节点数据对象
    private VoteBattleAction voteBattleNode;
    /// <summary>
    /// 投票战斗action广播响应构造方法.
    /// </summary>
    /// <param name="p">玩家信息协议.</param>
    public VoteBattleNodeReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 投票战斗节点数据对象.
    /// </summary>
    public VoteBattleAction VoteBattleNode
    {
        get
        {
            return voteBattleNode;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // All parsing is left to VoteBattleAction.
        voteBattleNode = new VoteBattleAction(buffer);
    }
}
