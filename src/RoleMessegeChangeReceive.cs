using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 角色信息变动响应类.
/// </summary>
public class RoleMessegeChangeReceive : BaseReceive
{
    //是否宣布身份
    private int isShow;
    //职位列表
    private List<Seat> roleList;
    /// <summary>
    /// 角色信息变动响应类构造方法.
    /// </summary>
    /// <param name="p">玩家信息协议.</param>
    public RoleMessegeChangeReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 职位列表
    /// </summary>
    public List<Seat> RoleList
    {
      get
      {
        return roleList;
      }
    }

    /// <summary>
    /// 是否宣布身份 0：不 1：是
    /// </summary>
    public int IsShow
    {
        get { return isShow; }
    }

    public override void Convert(ByteBuffer buffer)
    {
        // The show flag comes before the counted list of seats.
        isShow = buffer.ReadInt();
        roleList = new List<Seat>();
        int roleNum = buffer.ReadInt();
        for (int i = 0; i < roleNum; i++)
        {
            // Seat is given the command id, because this class is built for more than one command.
            roleList.Add(new Seat(buffer,CmdId));
        }
    }
}
