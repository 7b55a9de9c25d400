/*
 * Reads an account id string and then an int time from the buffer; both fields stay settable
 * afterwards.
 */
using UnityEngine;
using MELVANIA.Net;

public class GameMicResult {

    private string accountId;
    private int time;

    public GameMicResult(ByteBuffer buffer) {
        accountId = buffer.ReadString();
        time = buffer.ReadInt();
    }

    public string AccountId {
        get { return accountId; }
        set { accountId = value; }
    }

    public int Time {
        get { return time; }
        set { time = value; }
    }
}
