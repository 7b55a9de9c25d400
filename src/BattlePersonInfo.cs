/*
 * Seat number, role type and role status of one battle participant. It is built either from three
 * buffer ints or from given values, and ReplayMessageReceive reads a count-prefixed list of these.
 */
using UnityEngine;
using MELVANIA.Net;

public class BattlePersonInfo {

    private int seatNo;
    private RoleType roleType;
    private RoleStatus roleStatus;

    public BattlePersonInfo(ByteBuffer buffer) {
        // The buffer order is seat, then role type, then status.
        seatNo = buffer.ReadInt();
        roleType = (RoleType)buffer.ReadInt();
        roleStatus = (RoleStatus)buffer.ReadInt();
    }

    public BattlePersonInfo(int seatNo, RoleType roleType, RoleStatus roleStatus) {
        this.seatNo = seatNo;
        this.roleType = roleType;
        this.roleStatus = roleStatus;
    }

    public int SeatNo {
        get { return seatNo; }
        set { seatNo = value; }
    }

    public RoleType RoleType {
        get { return roleType; }
        set { roleType = value; }
    }

    public RoleStatus RoleStatus {
        get { return roleStatus; }
        set { roleStatus = value; }
    }
}
