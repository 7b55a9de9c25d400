/*
 * Parses a battle action-log push. BaseResponse calls Convert only when body bytes remain; Convert
 * then creates a new empty BattleLogResult list and reads one int count. ActionList stays null
 * whenever Convert does not run.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 战斗操作日誌广播响应类.
/// </summary>
public class BattleActionLogReceive : BaseReceive
{
    //战斗操作列表.
    private List<BattleLogResult> actionResultList;
    /// <summary>
    /// 战斗操作日誌广播响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public BattleActionLogReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 战斗操作List.
    /// </summary>
    public List<BattleLogResult> ActionList
    {
        get
        {
            return actionResultList;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        actionResultList = new List<BattleLogResult>();
        int actionResultListLen = buffer.ReadInt();
        for (int i = 0; i < actionResultListLen; i++)
        {
        }
    }
}
