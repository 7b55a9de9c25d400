/*
 * A chat message with the sender's account id, nickname, sex and chosen skin id, plus its send
 * time and text. It is built either from explicit values or from a buffer. In both cases the raw
 * long time goes through TimeUtils.GetTime to become a DateTime.
 */
using UnityEngine;
using System;
using MELVANIA.Net;
public class ChatMessage {
    private string accountId;
    private string nickName;
    private short sex;
    private string choiceSkinId;
    private DateTime sendTime;
    private string content;

    /// <summary>
    /// This constructor takes no sex argument, so sex stays 0 unless it is set afterwards.
    /// </summary>
    public ChatMessage(string accountId, string name, string id, long time, string content) {
        this.accountId = accountId;
		this.nickName = name;
		this.choiceSkinId = id;
        this.sendTime = TimeUtils.GetTime(time);
        this.content = content;
    }

    public ChatMessage(ByteBuffer buffer) {
        accountId = buffer.ReadString();
        nickName = buffer.ReadString();
        // The read goes through the Sex property, which only stores the value.
        Sex = buffer.ReadShort();
        choiceSkinId = buffer.ReadString();
        sendTime = TimeUtils.GetTime(buffer.ReadLong());
        content = buffer.ReadString();
    }

    public string AccountId {
        get { return accountId; }
        set { accountId = value; }
    }

    public string NickName {
        get { return nickName; }
        set { nickName = value; }
    }

    public string ChoiceSkinId {
        get { return choiceSkinId; }
        set { choiceSkinId = value; }
    }

    public DateTime SendTime {
        get { return sendTime; }
        set { sendTime = value; }
    }

    public string Content {
        get { return content; }
        set { content = value; }
    }

    public short Sex {
        get { return sex; }
        set { sex = value; }
    }
}
