/*
 * Reads a seat number and then a role type, both ints, and exposes them read-only.
 */
using UnityEngine;
using MELVANIA.Net;

public class DeadBattleDoSkillNode{

    private int seatNo;
    private RoleType type;

    public DeadBattleDoSkillNode(ByteBuffer buffer) {
        seatNo = buffer.ReadInt();
        type = (RoleType)buffer.ReadInt();
    }

    public int SeatNo {
        get { return seatNo; }
    }

    public RoleType Type {
        get { return type; }
    }
}
