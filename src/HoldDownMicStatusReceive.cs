using System;
using MELVANIA.Net;

/// <summary>
/// 观众麦克风状态.
/// </summary>

public class HoldDownMicStatusReceive : BaseReceive
{
    //座位号.
    private int seatNo;
    //观众麦克风状态
    private short status;
    /// <summary>
    /// 观众麦克风状态.
    /// </summary>
    /// <param name="p">协议.</param>
    public HoldDownMicStatusReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 座位ID
    /// </summary>
    public int SeatNo
    {
      get
      {
        return seatNo;
      }
    }

    /// <summary>
    /// 状态(false上麦、true下麦).
    /// </summary>
    public short Status
    {
      get
      {
        return status;
      }
    }


    /// <summary>
    /// Int seat then short status, in that order; swapping them misaligns the read.
    /// </summary>
    public override void Convert(ByteBuffer buffer)
    {
        seatNo = buffer.ReadInt();
        status = buffer.ReadShort();
    }
}
