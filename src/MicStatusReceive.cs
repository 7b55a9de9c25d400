using System;
using MELVANIA.Net;

/// <summary>
/// 获取麦克风状态.
/// </summary>
public class MicStatusReceive : BaseReceive
{
    //麦克风状态.
    private int status;
    /// <summary>
    /// 获取麦克风状态.
    /// </summary>
    /// <param name="p">协议.</param>
    public MicStatusReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 麦克风状态.
    /// </summary>
    public int Status
    {
      get
      {
        return status;
      }
    }


    public override void Convert(ByteBuffer buffer)
    {
        // One int status; its meaning is left to the handlers.
        status = buffer.ReadInt();
    }
}
