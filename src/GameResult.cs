/*
 * Record of one finished game, read from the buffer as room type, start time, game length, result,
 * nickname, skin id, role type and level, in that fixed order. The start time is a long converted
 * by TimeUtils.GetTime, while gameTime stays a raw long.
 */
using UnityEngine;
using System;
using MELVANIA.Net;
public class GameResult {

    private RoomType roomType;
    private DateTime startTime;
    private long gameTime;
    private BattleResult result;
    private string nickName;
    private string choiceSkinId;
    private RoleType roleType;
    private int level;

    public GameResult(ByteBuffer buffer) {
        roomType = (RoomType)buffer.ReadInt();
        startTime = TimeUtils.GetTime(buffer.ReadLong());
        gameTime = buffer.ReadLong();
        // The result is the only short in the layout; reading it as an int would shift every later
        // field.
        result = (BattleResult)buffer.ReadShort();
        nickName = buffer.ReadString();
        choiceSkinId = buffer.ReadString();
        roleType = (RoleType)buffer.ReadInt();
        level = buffer.ReadInt();
    }

    public RoomType RoomType {
        get { return roomType; }
        set { roomType = value; }
    }

    public DateTime StartTime {
        get { return startTime; }
        set { startTime = value; }
    }

    public long GameTime {
        get { return gameTime; }
        set { gameTime = value; }
    }

    public BattleResult Result {
        get { return result; }
        set { result = value; }
    }

    public string NickName {
        get { return nickName; }
        set { nickName = value; }
    }

    public string ChoiceSkinId {
        get { return choiceSkinId; }
        set { choiceSkinId = value; }
    }

    public RoleType RoleType {
        get { return roleType; }
        set { roleType = value; }
    }

    public int Level {
        get { return level; }
        set { level = value; }
    }
}
