using System;
using System.Collections.Generic;
using MELVANIA.Net;

public class BattleLog
{
    private int no;
    private int type;/// 行动类型
    private long gameTime;/// 游戏时间
    private string title;/// 玩家名称
    private List<int> noList;/// 座位号

    /// <summary>
    /// 公告记录构造方法.
    /// </summary>
    /// <param name="no">座位号.</param>
    /// <param name="type">操作类型.</param>
    /// <param name="time">时间.</param>
    /// <param name="title">title.</param>
    public BattleLog(int no,int type,long time,string title,List<int> seatList)
    {
        this.no = no;
        this.type = type;
        this.gameTime = time;
        this.title = title;
        this.noList = seatList;
    }

    /// <summary>
    /// 公告记录构造方法.
    /// </summary>
    /// <param name="buffer">战斗信息消息缓存.</param>
    public BattleLog(ByteBuffer buffer)
    {
        // Wire order is no, type, gameTime, title, then a counted list of seat ints; a zero or
        // negative count gives an empty list.
        noList = new List<int>();
        no = buffer.ReadInt();
        type = buffer.ReadInt();
        gameTime = buffer.ReadLong();
        title = buffer.ReadString();
        int seatCount = buffer.ReadInt();
        for (int i = 0; i < seatCount; i++)
        {
            noList.Add(buffer.ReadInt());
        }
    }

    /// <summary>
    /// 操作的座位号
    /// </summary>
    public int No
    {
        get
        {
            return no;
        }
    }

    /// <summary>
    /// 操作类型.
    /// 1 - 狼人，2 - 女巫， 3 - 预言家， 4 - 守卫， 5 - 猎人， 6 - 选警长， 7 - 警长转让， 8 - 投票，9 - 遗言
    /// </summary>
    public int Type
    {
        get
        {
            return type;
        }
    }

    /// <summary>
    /// 游戏时间
    /// </summary>
    public long GameTime
    {
        get
        {
            return gameTime;
        }
    }

    /// <summary>
    /// title
    /// </summary>
    public string Title
    {
        get
        {
            return title;
        }
    }

    public List<int> NoList
    {
        get
        {
            return noList;
        }
    }
}
