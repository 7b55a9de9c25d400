using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 死亡响应类.
/// </summary>
public class DeadReceive : BaseReceive
{
    //死亡列表
    private List<int> deadList;
    //黑夜
    private int night;
    //状态
    private RoleStatus roleStatus;
    /// <summary>
    /// 死亡响应类构造方法.
    /// </summary>
    /// <param name="p">战斗信息协议.</param>
    public DeadReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 死亡数组.
    /// </summary>
    public List<int> DeadList
    {
      get
      {
        return deadList;
      }
    }

    /// <summary>
    /// 死亡时间（黑夜）.
    /// </summary>
    public int Night
    {
      get
      {
        return night;
      }
    }

    /// <summary>
    /// 状态
    /// 狼人粉色(3无价值 0刀1女巫刀等无解药 4被医生挡)
    /// 猎人红色(5枪杀 6毒杀)
    /// 好人色(7投票)
    /// </summary>
    public RoleStatus RoleStatus
    {
      get
      {
        return roleStatus;
      }
    }

    /// <summary>
    /// A counted list of dead seat numbers, then the night, then the status as an int.
    /// </summary>
    public override void Convert(ByteBuffer buffer)
    {
      deadList = new List<int>();
      int groupSize = buffer.ReadInt();
      for (int j = 0; j < groupSize; j++){

              int deadNo = buffer.ReadInt();
              deadList.Add(deadNo);
      }

      night = buffer.ReadInt();
      roleStatus = (RoleStatus)buffer.ReadInt();
    }
}
