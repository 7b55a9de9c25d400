/*
 * Parses the microphone-order push. A length-prefixed list of GameMicResult entries is followed by
 * an int status, and when that status is 1 it is followed by an account id, a duration and a ban
 * value.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 上麦位置信息.
/// </summary>
public class MicOrderNumberReceive : BaseReceive
{
    //上麦位置集合.
    private List<GameMicResult> orderNumberList;
    //座位状态.
    private int status;
    //玩家AccountId.
    private string accountId;
    //时长.
    private int time;
    //禁言
    private int ban;
    /// <summary>
    /// 上麦位置变动响应类构造方法.
    /// </summary>
    /// <param name="p">游戏上麦信息协议.</param>
    public MicOrderNumberReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 上麦位置List.
    /// </summary>
    public List<GameMicResult> OrderNumberList
    {
      get
      {
        return orderNumberList;
      }
    }
    /// <summary>
    /// 座位状态.
    /// </summary>
    public int Status
    {
      get
      {
        return status;
      }
    }
    /// <summary>
    /// 玩家AccountId.
    /// </summary>
    public string AccountId
    {
      get
      {
        return accountId;
      }
    }
    /// <summary>
    /// 时长.
    /// </summary>
    public int Time
    {
      get
      {
        return time;
      }
    }

    /// <summary>
    /// Meaningful only when Status is 1; otherwise it stays 0.
    /// </summary>
    public int Ban
    {
        get { return ban; }
    }

    public override void Convert(ByteBuffer buffer)
    {

      int listMicSize = buffer.ReadInt();
      orderNumberList = new List<GameMicResult>();
      for (int i = 0; i < listMicSize; i++){
        orderNumberList.Add(new GameMicResult(buffer));
      }
      status = buffer.ReadInt();
      // The extra fields are present only for status 1. For any other status, AccountId stays
      // null, Time stays 0 and Ban stays 0, and nothing more is read.
      if(status == 1){
        accountId = buffer.ReadString();
        time = buffer.ReadInt();
      ban = buffer.ReadInt();
      }
    }
}
