/*
 * Parses the new-player guide list, an int count followed by that many ints. It also publishes the
 * list globally through GuideUtils.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 新手引导信息.
/// </summary>
public class GuideReceive : BaseReceive
{
    //引导数据列表.
    private List<int> guideListReceive;
    /// <summary>
    /// 新手引导信息响应类构造方法.
    /// </summary>
    /// <param name="p">协议.</param>
    public GuideReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 引导数据列表.
    /// </summary>
    public List<int> GuideListReceive
    {
        get { return guideListReceive; }
    }
    public override void Convert(ByteBuffer buffer)
    {
      int guideCount = buffer.ReadInt();
      guideListReceive = new List<int>();
      for (int i = 0; i < guideCount; i++) {
        guideListReceive.Add(buffer.ReadInt());
      }

      // The static field receives this same list instance rather than a copy, so changes made
      // through either reference are visible through both. It is only updated when Convert runs,
      // that is, when body bytes remain.
      GuideUtils.guideList = guideListReceive;

    }
}
