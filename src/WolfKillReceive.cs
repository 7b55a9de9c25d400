/*
 * Reads an int count and then that many WolfKill entries into a list rebuilt on each Convert; a
 * count of 0 gives an empty list.
 */
using UnityEngine;
using MELVANIA.Net;
using System.Collections.Generic;

public class WolfKillReceive : BaseReceive {

    private List<WolfKill> killerList;
    public WolfKillReceive(Protocol p) : base(p) { }

    public List<WolfKill> KillerList {
        get { return killerList; }
    }

    public override void Convert(ByteBuffer buffer) {
        killerList = new List<WolfKill>();
        int length = buffer.ReadInt();
        for (int i = 0; i < length; i++) {
            killerList.Add(new WolfKill(buffer));
        }
    }
}
