/*
 * Parses the identity-rob push into a list of RobIdentity entries. The list is length-prefixed
 * with an int, and each entry reads its own fields from the shared buffer in sequence.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 战斗响应类.
/// </summary>
public class BattleRobIdentityReceive : BaseReceive
{
    //买到的身份列表.
    private List<RobIdentity> identityList;
    /// <summary>
    /// 战斗响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public BattleRobIdentityReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 身份列表.
    /// </summary>
    public List<RobIdentity> IdentityList
    {
      get
      {
        return identityList;
      }
    }

    public override void Convert(ByteBuffer buffer)
    {
      identityList = new List<RobIdentity>();
      // A count of 0 or a negative count gives an empty list, because the loop body never runs.
      int identityCount = buffer.ReadInt();
      for (int i = 0; i < identityCount; i++)
      {
        RobIdentity robIdentity = new RobIdentity(buffer);
        identityList.Add(robIdentity);
      }
    }
}
