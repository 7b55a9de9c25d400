/*
 * Battle action that, after the base BattleAction reads its part, reads two count-prefixed int
 * lists into VoteList and then ByVotingList.
 */
using System.Collections.Generic;
using MELVANIA.Net;

public class VoteBattleAction : BattleAction {

    private List<int> voteList;
    private List<int> byVotingList;

    public VoteBattleAction(ByteBuffer buffer) : base(buffer) {
        voteList = new List<int>();
        byVotingList = new List<int>();
        int length = buffer.ReadInt();
        for (int i = 0; i < length; i++) {
            voteList.Add(buffer.ReadInt());
        }
        // The second count follows the last entry of the first list, and a count of 0 leaves that
        // list empty, never null.
        length = buffer.ReadInt();
        for (int i = 0; i < length; i++) {
            byVotingList.Add(buffer.ReadInt());
        }
    }
    public List<int> VoteList {
        get { return voteList; }
    }

    public List<int> ByVotingList {
        get { return byVotingList; }
    }
}
