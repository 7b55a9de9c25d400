/*
 * Reads a from-seat number and then a to-seat number, both ints.
 */
using MELVANIA.Net;

public class Vote {

    private int fromSeatNo;
    private int toSeatNo;

    public Vote(ByteBuffer buffer) {
        fromSeatNo = buffer.ReadInt();
        toSeatNo = buffer.ReadInt();
    }

}
