/*
 * One buddy-list entry, read from the buffer as id, account id, nickname, a short sex value and
 * chosen skin id, in that fixed order. Every field also has a public setter.
 */
using UnityEngine;
using MELVANIA.Net;

public class BuddyList {

    private string id;

    private string accountid;

    private string nickname;

    private short sex;

    private string choiceSkinid;

    //构造
    public BuddyList(ByteBuffer buffer) {
        id = buffer.ReadString();
        accountid = buffer.ReadString();
        nickname = buffer.ReadString();
        // Sex is the only short in the layout; every other field is a string.
        sex = buffer.ReadShort();
        choiceSkinid = buffer.ReadString();
    }

    //属性
    public string Id {
        get { return id; }
        set { id = value; }
    }
    public string Accountid {
        get { return accountid; }
        set { accountid = value; }
    }
    public string Nickname {
        get { return nickname; }
        set { nickname = value; }
    }
    public short Sex {
        get { return sex; }
        set { sex = value; }
    }
    public string ChoiceSkinid {
        get { return choiceSkinid; }
        set { choiceSkinid = value; }
    }
}
