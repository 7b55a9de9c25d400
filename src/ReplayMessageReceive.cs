/*
 * Replay data parsed as two back-to-back count-prefixed lists: participant infos first, then
 * battle logs.
 */
using UnityEngine;
using System.Collections.Generic;
using MELVANIA.Net;

public class ReplayMessageReceive : BaseReceive {

    private List<BattlePersonInfo> infoList;
    private List<BattleLog> logList;
    public ReplayMessageReceive(Protocol p) : base(p) { }

    public List<BattleLog> LogList {
        get { return logList; }
    }

    public List<BattlePersonInfo> InfoList {
        get { return infoList; }
    }

    public override void Convert(ByteBuffer buffer) {
        // Both lists are rebuilt on each Convert, and a count of 0 leaves that list empty.
        infoList = new List<BattlePersonInfo>();
        int length = buffer.ReadInt();
        for (int i = 0; i < length; ++i) {
            InfoList.Add(new BattlePersonInfo(buffer));
        }
        logList = new List<BattleLog>();
        // The second count sits right after the last info record, so the two sections must be read
        // in this order.
        length = buffer.ReadInt();
        for (int i = 0; i < length; ++i) {
            logList.Add(new BattleLog(buffer));
        }
    }
}
