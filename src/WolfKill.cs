/*
 * One kill entry read as a short cmd, a long game time, then from and to ints. The mixed field
 * sizes make this read order fixed.
 */
using UnityEngine;
using MELVANIA.Net;

public class WolfKill {

    private short cmd;
    private long gameTime;
    private int from;
    private int to;
    public WolfKill(ByteBuffer buffer) {
        cmd = buffer.ReadShort();
        gameTime = buffer.ReadLong();
        from = buffer.ReadInt();
        to = buffer.ReadInt();
    }

    public short Cmd {
        get { return cmd; }
        set { cmd = value; }
    }

    public long GameTime {
        get { return gameTime; }
        set { gameTime = value; }
    }

    public int From {
        get { return from; }
        set { from = value; }
    }

    public int To {
        get { return to; }
        set { to = value; }
    }
}
