/*
 * Parses a push that carries two seat lists, one after the other. The first is AllList and the
 * second is PuthandList, and each is an int count followed by that many int seat numbers.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;


/// <summary>
/// 随机枪.
/// </summary>
public class ElectionRanReceive : BaseReceive
{
    //所有人
    private List<int> allList;
    //随机出来的枪
    private List<int> puthandList;
    /// <summary>
    /// 随机枪.
    /// </summary>
    /// <param name="p">玩家信息协议.</param>
    public ElectionRanReceive(Protocol p) : base(p) { }

    /// <summary>
    /// 所有人
    /// </summary>
    public List<int> AllList
    {
        get { return allList; }
    }

    /// <summary>
    /// 随机出来的枪
    /// </summary>
    public List<int> PuthandList
    {
        get
        {
            return puthandList;
        }
    }

    public override void Convert(ByteBuffer buffer)
    {
        allList = new List<int>();
        puthandList = new List<int>();
        int allCount = buffer.ReadInt();
        for (int i = 0; i < allCount; i++)
        {
            allList.Add(buffer.ReadInt());
        }
        // The second count follows the last seat of the first list. For example, the ints
        // 3,1,4,6,1,4 give AllList [1,4,6] and PuthandList [4].
        int puthandCount = buffer.ReadInt();
        for (int i = 0; i < puthandCount; i++)
        {
            puthandList.Add(buffer.ReadInt());
        }
    }
}
