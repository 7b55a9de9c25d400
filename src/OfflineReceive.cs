/*
 * Offline notice whose Convert reads a single int reason type from the buffer.
 */
using UnityEngine;
using MELVANIA.Net;

public class OfflineReceive : BaseReceive {

    private int reasonType;//0正常退出 1异常
    public OfflineReceive(Protocol p) : base(p) { }

    public int ReasonType {
        get { return reasonType; }
    }

    public override void Convert(ByteBuffer buffer) {
        reasonType = buffer.ReadInt();
    }
}
