/*
 * Received message whose Convert hands the whole buffer to a new BattleLog for parsing.
 */
using UnityEngine;
using MELVANIA.Net;

public class BattleLogReceive : BaseReceive {

    private BattleLog log;
    public BattleLogReceive(Protocol p) : base(p) { }

    public BattleLog Log {
        get { return log; }
    }

    public override void Convert(ByteBuffer buffer) {
        log = new BattleLog(buffer);
    }
}
