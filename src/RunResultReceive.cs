/*
 * Received message whose Convert reads a single int seat number from the buffer.
 */
using UnityEngine;
using MELVANIA.Net;

public class RunResultReceive : BaseReceive {

    private int seatNo;
    public RunResultReceive(Protocol p) : base(p) { }

    public int SeatNo {
        get { return seatNo; }
    }

    public override void Convert(ByteBuffer buffer) {
        seatNo = buffer.ReadInt();

    }
}
