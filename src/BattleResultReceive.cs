using System;
using MELVANIA.Net;


/// <summary>
/// 战斗结果.
/// </summary>
public class BattleResultReceive : BaseReceive
{
    //战斗结果
    private GameResult result;
    /// <summary>
    /// 战斗结果.
    /// </summary>
    /// <param name="p">玩家信息协议.</param>
    public BattleResultReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 战斗结果.
    /// </summary>
    public GameResult Result
    {
        get { return result; }
        set { result = value; }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // GameResult reads the whole body.
        result = new GameResult(buffer);
    }
}
