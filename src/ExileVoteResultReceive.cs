using System;
using MELVANIA.Net;


/// <summary>
/// 投票表达.
/// </summary>
public class ExileVoteResultReceive : BaseReceive
{
    //投票结果
    private ExileVoteResult result;
    /// <summary>
    /// 投票表达.
    /// </summary>
    /// <param name="p">玩家信息协议.</param>
    public ExileVoteResultReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 投票结果.
    /// </summary>
    public ExileVoteResult Result
    {
        get
        {
            return result;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // ExileVoteResult reads the whole body.
        result = new ExileVoteResult(buffer);
    }
}
