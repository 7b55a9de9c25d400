/*
 * Parses a battle-time push into a BattleTime. The body is three ints read in order as Day, Night
 * and Time.
 */
using System;
using MELVANIA.Net;

/// <summary>
/// 战斗时间响应类.
/// </summary>
public class BattleTimeReceive : BaseReceive
{
    private BattleTime battleTime;
    /// <summary>
    /// 战斗响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public BattleTimeReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 战斗时间.
    /// </summary>
    public BattleTime Time
    {
        get
        {
            return battleTime;
        }

        set
        {
            battleTime = value;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // A fresh BattleTime is created on each parse, so a caller holding the old one does not
        // see the change.
        battleTime = new BattleTime();
        battleTime.Day = buffer.ReadInt();
        battleTime.Night = buffer.ReadInt();
        battleTime.Time = buffer.ReadInt();
    }
}
