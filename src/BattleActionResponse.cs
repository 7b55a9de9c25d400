/*
 * Response holding a seat number and a battle action type, read from the buffer in that order.
 */
using UnityEngine;
using MELVANIA.Net;

public class BattleActionResponse : BaseResponse {

    private BattleActionType type;
    private int seatNo;

    public BattleActionResponse(Protocol p) : base(p) { }

    public BattleActionType Type {
        get { return type; }
    }

	public int SeatNo {
		get {
            return seatNo;
		}
		set {
            seatNo = value;
		}
	}

    public override void Convert(ByteBuffer buffer) {
        // The int seat number comes first and the short type second; swapping the reads misreads
        // both.
        seatNo = buffer.ReadInt();
        type = (BattleActionType)buffer.ReadShort();
    }
}
