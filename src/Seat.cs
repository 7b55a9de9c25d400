/*
 * State of one seat in a room. It holds the seat number, occupant, role and readiness, plus
 * per-game flags such as speaking, acting, exile and camp. A seat is created either from a number
 * alone or from the buffer, where the command id picks which fields are read. Clear resets role
 * and battle state but keeps the seat number, occupant, seat status, the local-player flag and the
 * hold-speak flag. The Status setter also forces canAction off when the seat dies or the battle is
 * not ING.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MELVANIA.Net;

[Serializable]
public class Seat {

    private int no;
    private Player currentPlayer;
    private Role role;
    private SeatStatus status;
    private bool ready;
    private string currentPlayerAccountId;
    private BattleStatus battleStatus;

    //动作 = battle发送
    private BattleActionType actionType;
    //是否是自己
    private bool isMe;

    //放逐状态 = 被投票人发送
    private ExileRanStatus exileStatus = ExileRanStatus.GIVE_UP;
    //是否正在说话
    private bool isSpeaking;
    //是否具有开启动作开关
    private bool canAction;
    /// <summary>
    /// 是否已经行动
    /// </summary>
    private bool isAction;
    //杀人动作
    private List<int> killerList;
    private BattleCamp camp = BattleCamp.UNKNOW;
    /// <summary>
    /// 发言时间
    /// </summary>
    private int speakTime;
    /// <summary>
    /// 是否长按状态
    /// </summary>
    private bool isHoldDownSpeak;

    /// <summary>
    /// Seat with only a number; every other field keeps its declared initial value until it is set.
    /// </summary>
    public Seat(int seatNo) {
		No = seatNo;
	}



    /// <summary>
    /// The layout depends on cmd, and the reads for each command follow a fixed order. An unmatched
    /// cmd leaves the seat at its defaults, seat number included.
    /// </summary>
    public Seat(ByteBuffer buffer, int cmd) {
        if (cmd == CMD.RECEIVE_SEAT_UPDATE || cmd == CMD.JOIN_ROOM || cmd == CMD.CREATE_ROOM || cmd == CMD.JOIN_CALL_UP_ROOM) {
            No = buffer.ReadInt();
            Status = (SeatStatus)buffer.ReadInt();
            // Readiness arrives as a short and is turned into a bool by BoolUtils.Short2Bool.
            Ready = BoolUtils.Short2Bool(buffer.ReadShort());
            CurrentPlayerId = buffer.ReadString();
        }
        else if (cmd == CMD.RECEIVE_ROLE_MESSEGE_CHANGE) {
            // Role updates read the seat number, type, status and die day and night, and replace
            // any existing role object. Status and Ready are not touched here.
            No = buffer.ReadInt();
            RoleType type = (RoleType)buffer.ReadInt();
            role = RoleFactory.GetRole(type);
            role.Status = (RoleStatus)buffer.ReadInt();
            role.DieDay = buffer.ReadInt();
            role.DieNight = buffer.ReadInt();
        }
        else if (cmd == CMD.RECEIVE_OFFLINE_ROOM) {
            // Offline updates read the same four fields as a seat update plus a role type. No
            // status or die day and night is read for the new role.
            No = buffer.ReadInt();
            Status = (SeatStatus)buffer.ReadInt();
            Ready = BoolUtils.Short2Bool(buffer.ReadShort());
            CurrentPlayerId = buffer.ReadString();
            RoleType type = (RoleType)buffer.ReadInt();
            role = RoleFactory.GetRole(type);
        }
    }

    

    /// <summary>
    /// Sets exileStatus to INIT rather than the GIVE_UP a new seat starts with. It also sets
    /// killerList to null, not to an empty list.
    /// </summary>
    public void Clear() {
        role = null;
        ready = false;
        battleStatus = BattleStatus.UN_READY;
        actionType = BattleActionType.INIT;
        exileStatus = ExileRanStatus.INIT;
        isSpeaking = false;
        canAction = false;
        isAction = false;
        killerList = null;
        Camp = BattleCamp.UNKNOW;
        speakTime = 0;
    }

    //seatNo
    public int No {
        get { return no; }
        set { no = value; }
    }

    public Player CurrentPlayer {
        get { return currentPlayer; }
        set { currentPlayer = value; }
    }

    public Role Role {
        get { return role; }
        set { role = value; }
    }

    public SeatStatus Status {
        get { return status; }
        // Neither check ever sets canAction to true. For example, assigning a live status while
        // BStatus is not ING still clears it.
        set {
            status = value;
            if (status == SeatStatus.DIE) {
                canAction = false;
            }
            if (battleStatus != BattleStatus.ING) {
                canAction = false;
            }
        }
    }

    public bool Ready {
        get { return ready; }
        set { ready = value; }
    }

    /// <summary>
    /// Holds the occupant's account id apart from CurrentPlayer, which the buffer constructor never
    /// fills.
    /// </summary>
    public string CurrentPlayerId {
        get { return currentPlayerAccountId; }
        set { currentPlayerAccountId = value; }
    }

    public bool IsMe {
        get { return isMe; }
        set { isMe = value; }
    }

    public bool IsSpeaking {
        get { return isSpeaking; }
        set { isSpeaking = value; }
    }

    public bool CanAction {
        get { return canAction; }
        set { canAction = value; }
    }

    public bool IsAction {
        get { return isAction; }
        set { isAction = value; }
    }

    /// <summary>
    /// May be null, both at first and after Clear.
    /// </summary>
    public List<int> KillerList {
        get { return killerList; }
        set { killerList = value; }
    }

    public BattleActionType ActionType {
        get { return actionType; }
        set { actionType = value; }
    }

    public ExileRanStatus ExileStatus {
        get { return exileStatus; }
        set { exileStatus = value; }
    }

    public BattleStatus BStatus {
        get { return battleStatus; }
        set { battleStatus = value; }
    }

    public int SpeakTime {
        get { return speakTime; }
        set {
            speakTime = value;
        }
    }

    public BattleCamp Camp {
        get { return camp; }
        set { camp = value; }
    }

    public bool IsHoldDownSpeak {
        get { return isHoldDownSpeak; }
        set { isHoldDownSpeak = value; }
    }
}
