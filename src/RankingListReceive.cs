/*
 * Parses the ranking push. It reads a length-prefixed list of Ranking entries, then the user's
 * rank as a long, then one more Ranking for the user.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;


/// <summary>
/// 排行榜响应类.
/// </summary>
public class RankingListReceive : BaseReceive
{
  //排行榜列表
  private List<Ranking> rankingList;
  //用户排名
  private long rank;
  //用户自己的排行
  private Ranking myRanking;
    /// <summary>
    /// 排行榜响应类构造方法.
    /// </summary>
    /// <param name="p">协议.</param>
    public RankingListReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 排行榜列表
    /// </summary>
    public List<Ranking> RankingList
    {
      get
      {
        return rankingList;
      }
    }

    public long Rank
    {
        get { return rank; }
    }

    public Ranking MyRanking
    {
        get { return myRanking; }
    }

    public override void Convert(ByteBuffer buffer)
    {

      int listRankingSize = buffer.ReadInt();
      rankingList = new List<Ranking>();
      for (int i = 0; i < listRankingSize; i++){
        rankingList.Add(new Ranking(buffer));
      }
      // The rank and the user's own Ranking are read unconditionally after the list, so the body
      // must always contain them, even when the list count is 0.
      rank = buffer.ReadLong();
      myRanking = new Ranking(buffer);
    }
}
