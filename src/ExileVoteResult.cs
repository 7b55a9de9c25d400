/*
 * Exile vote outcome read from the buffer: an int status, then a seat number only when the status
 * is DEAD.
 */
using UnityEngine;
using MELVANIA.Net;

public class ExileVoteResult {

    private ExileVoteStatus status;
    private int seatNo;

    public ExileVoteResult(ByteBuffer buffer) {
        status = (ExileVoteStatus)buffer.ReadInt();
        if (status == ExileVoteStatus.DEAD) {
            // For any other status nothing more is read, and SeatNo stays 0.
            seatNo = buffer.ReadInt();
        }
    }
    public ExileVoteStatus Status {
        get { return status; }
    }

    public int SeatNo {
        get { return seatNo; }
    }
}
