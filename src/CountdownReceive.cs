using System;
using MELVANIA.Net;
/// <summary>
/// 倒计时.
/// </summary>
public class CountdownReceive : BaseReceive
{
    //倒计时.
    private int time;
    /// <summary>
    /// 倒计时响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public CountdownReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 时间.
    /// </summary>
    public int Time
    {
      get
      {
        return time;
      }
    }

    public override void Convert(ByteBuffer buffer)
    {
      // Only a single int is read; any later bytes in the body are ignored.
      time = buffer.ReadInt();
    }
}
