/*
 * Parses the buddy-list push into BuddyList entries. An int count comes first, followed by that
 * many entries, each of which reads itself from the shared buffer.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

/// <summary>
/// 好友列表响应类.
/// </summary>
public class BuddyListReceive : BaseReceive
{
    //好友集合.
    private List<BuddyList> buddyList;
    /// <summary>
    /// 好友列表响应类构造方法.
    /// </summary>
    /// <param name="p">协议.</param>
    public BuddyListReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 好友List.
    /// </summary>
    public List<BuddyList> BuddyList
    {
      get
      {
        return buddyList;
      }
    }

    public override void Convert(ByteBuffer buffer)
    {

      // The count is read before the list is created; a count of 0 or less gives an empty list
      // rather than null.
      int buddyCount = buffer.ReadInt();
      buddyList = new List<BuddyList>();
      for (int i = 0; i < buddyCount; i++){

        BuddyList buddy = new BuddyList(buffer);
        buddyList.Add(buddy);
      }
    }
}
