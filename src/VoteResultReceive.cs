/*
 * Vote result that reads a short action type and then a count of int pairs. Each from seat is
 * grouped under its to seat in VoteDict.
 */
using UnityEngine;
using MELVANIA.Net;
using System.Collections.Generic;

public class VoteResultReceive : BaseReceive {

    private BattleActionType type;
    private Dictionary<int, List<int>> voteDict;
    public VoteResultReceive(Protocol p) : base(p) { }

    public BattleActionType Type {
        get { return type; }
    }

    public Dictionary<int, List<int>> VoteDict {
        get { return voteDict; }
    }

    public override void Convert(ByteBuffer buffer) {
        voteDict = new Dictionary<int, List<int>>();
        type = (BattleActionType)buffer.ReadShort();
        int length = buffer.ReadInt();
        for (int i = 0; i < length; i++) {
            int from = buffer.ReadInt();
            int to = buffer.ReadInt();
            List<int> list;
            // The pairs (1,3), (2,3), (4,1) give {3: [1, 2], 1: [4]}, and from seats keep their
            // read order within each list.
            if (voteDict.ContainsKey(to)) {
                list = VoteDict[to];
            }
            else {
                list = new List<int>();
                VoteDict.Add(to, list);
            }
            list.Add(from);
        }
    }
}
