/*
 * Holds one battle-log record: action type, day, night, a long room time, and the from and to seat
 * numbers, each exposed as a plain get and set property. Convert fills the record from a
 * ByteBuffer in a fixed order.
 */
using System;
using UnityEngine;
using MELVANIA.Net;

public class BattleLogResult
{
    private BattleActionType actionType;
    private int day;
    private int night;
    private long roomTime;
    private int fromSeatNo;
    private int toSeatNo;

    public BattleLogResult()
    {
        
    }

    public BattleActionType ActionType
    {
        get
        {
            return actionType;
        }
        set
        {
            actionType = value;
        }
    }

    public int Day
    {
        get
        {
            return day;
        }
        set
        {
            day = value;
        }
    }

    public int Night
    {
        get
        {
            return night;
        }
        set
        {
            night = value;
        }
    }

    public long RoomTime
    {
        get
        {
            return roomTime;
        }
        set
        {
            roomTime = value;
        }
    }

    public int FromSeatNo
    {
        get
        {
            return fromSeatNo;
        }
        set
        {
            fromSeatNo = value;
        }
    }

    public int ToSeatNo
    {
        get
        {
            return toSeatNo;
        }
        set
        {
            toSeatNo = value;
        }
    }

    /// <summary>
    /// The buffer must be positioned at the start of a record. Each call reads a short, two ints, a
    /// long and two more ints, in that order, so repeated calls read consecutive records.
    /// </summary>
    public void Convert(ByteBuffer buffer, int cmd, CodeType code)
    {
        cmd = buffer.ReadShort();
        day = buffer.ReadInt();
        night = buffer.ReadInt();
        roomTime = buffer.ReadLong();
        fromSeatNo = buffer.ReadInt();
        toSeatNo = buffer.ReadInt();
    }
}
