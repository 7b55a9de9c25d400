/*
 * Player profile parsed from the buffer, with the layout chosen by the command id passed in. Login
 * data is read only after a login status of 1. Completion and player-update messages share most of
 * the profile fields. The room join, exit, create, call-up and offline commands carry only id,
 * nickname, sex and skin. Any other command leaves every field at its default. Server id, server
 * level, room number, seat number and labs are never read here and are filled only through their
 * setters.
 */
using System;
using System.Collections.Generic;
using MELVANIA.Net;

[Serializable]
public class Player {
    private int loginStatus;
    private string token;
    private List<int> guideList;
    private string id;
    private string shortId;
    private double payAmount;
    private string nickName;
    private SexType sex;
    private long wealth;
    private long charm;
    private int level;
    private long integral;
    private int status;
    private List<string> labs;
    private string choiceSkinId;
    private int diamondCount;
    private int scene;
    //服务器id
    private string serviceId;
    //服务器等级
    private int serviceLevel;
    //房间号
    private int roomNo;
    //座位号
    private int seatNo;
    /// <summary>
    /// Each branch reads its fields in a fixed order that must match the buffer for that command;
    /// reordering any read misaligns every later field.
    /// </summary>
    public Player(ByteBuffer buffer,int cmd) {
       if (cmd == CMD.LOGIN) {
            loginStatus = buffer.ReadInt();
            // Only status 1 carries a body. Any other login status leaves the token, guide list
            // and profile fields at their defaults, so GuideList stays null.
            if (loginStatus == 1) {
                token = buffer.ReadString();
                // The guide list is an int count followed by that many ints; a count of 0 gives an
                // empty list.
                int guideListSize = buffer.ReadInt();
                guideList = new List<int>();
                for (int i = 0; i < guideListSize; i++) {
                    guideList.Add(buffer.ReadInt());
                }
                id = buffer.ReadString();
                shortId = buffer.ReadString();
                nickName = buffer.ReadString();
                // Sex is read as a short and cast to SexType.
                sex = (SexType)buffer.ReadShort();
                wealth = buffer.ReadLong();
                charm = buffer.ReadLong();
                integral = buffer.ReadLong();
                level = buffer.ReadInt();
                diamondCount = buffer.ReadInt();
                choiceSkinId = buffer.ReadString();
                payAmount = buffer.ReadDouble();
                status = buffer.ReadInt();
                // Scene is read only in the login layout.
                scene = buffer.ReadInt();
            }
        }
        else if (cmd == CMD.COMPLETION) {
            // The completion layout matches the login profile from id through status, but it has
            // no login status, token, guide list or scene.
            id = buffer.ReadString();
            shortId = buffer.ReadString();
            nickName = buffer.ReadString();
            sex = (SexType)buffer.ReadShort();
            wealth = buffer.ReadLong();
            charm = buffer.ReadLong();
            integral = buffer.ReadLong();
            level = buffer.ReadInt();
            diamondCount = buffer.ReadInt();
            choiceSkinId = buffer.ReadString();
            payAmount = buffer.ReadDouble();
            status = buffer.ReadInt();
        }
        else if (cmd == CMD.RECEIVE_JOIN_ROOM || cmd == CMD.RECEIVE_EXIT_ROOM || cmd == CMD.JOIN_ROOM || cmd == CMD.CREATE_ROOM || cmd == CMD.RECEIVE_OFFLINE_ROOM || cmd == CMD.JOIN_CALL_UP_ROOM) {
            id = buffer.ReadString();
            nickName = buffer.ReadString();
            sex = (SexType)buffer.ReadShort();
            choiceSkinId = buffer.ReadString();
        }
        else if (cmd == CMD.RECEIVE_PLAYER_UPDATE) {
            // Player updates repeat the completion layout, except that payAmount is not read and
            // stays 0.
            id = buffer.ReadString();
            shortId = buffer.ReadString();
            nickName = buffer.ReadString();
            sex = (SexType)buffer.ReadShort();
            wealth = buffer.ReadLong();
            charm = buffer.ReadLong();
            integral = buffer.ReadLong();
            level = buffer.ReadInt();
            diamondCount = buffer.ReadInt();
            choiceSkinId = buffer.ReadString();
            status = buffer.ReadInt();
        }
    }

    public string Token {
        get { return token; }
        set { token = value; }
    }

    public string Id {
        get { return id; }
        set { id = value; }
    }

    public string NickName {
        get { return nickName; }
        set { nickName = value; }
    }

    public SexType Sex {
        get { return sex; }
        set { sex = value; }
    }

    public long Wealth {
        get { return wealth; }
        set { wealth = value; }
    }

    public long Charm {
        get { return charm; }
        set { charm = value; }
    }

    public int Level {
        get { return level; }
        set { level = value; }
    }

    public long Integral {
        get { return integral; }
        set { integral = value; }
    }

    public int Status {
        get { return status; }
        set { status = value; }
    }

    public List<string> Labs {
        get { return labs; }
        set { labs = value; }
    }

    public string ChoiceSkinId {
        get { return choiceSkinId; }
        set { choiceSkinId = value; }
    }

    public int DiamondCount {
        // A zero or negative count reads as 0: a stored -5 returns 0, while 12 returns 12. The
        // setter stores the value unclamped.
        get { return diamondCount <= 0 ? 0 : diamondCount; }
        set { diamondCount = value; }
    }

    public string ServiceId {
        get { return serviceId; }
        set { serviceId = value; }
    }

    public int ServiceLevel {
        get { return serviceLevel; }
        set { serviceLevel = value; }
    }

    public int RoomNo {
        get { return roomNo; }
        set { roomNo = value; }
    }

    public int SeatNo {
        get { return seatNo; }
        set { seatNo = value; }
    }

    /// <summary>
    /// Stays 0 for every command except login.
    /// </summary>
    public int LoginStatus {
        get { return loginStatus; }
        set { loginStatus = value; }
    }

    public int Scene {
        get { return scene; }
        set { scene = value; }
    }

    public string ShortId {
        get { return shortId; }
        set { shortId = value; }
    }

    public double PayAmount {
        get { return payAmount; }
        set { payAmount = value; }
    }

    public List<int> GuideList {
        get { return guideList; }
        set { guideList = value; }
    }
}
