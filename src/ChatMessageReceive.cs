/*
 * Parses a chat push: an int message type, then an int count, then that many ChatMessage records.
 */
using UnityEngine;
using System.Collections.Generic;
using MELVANIA.Net;

public class ChatMessageReceive : BaseReceive {

    private ChatMessageType type;
    private List<ChatMessage> messageList;
    public ChatMessageReceive(Protocol p) : base(p) { }

    public ChatMessageType Type {
        get { return type; }
    }

    public List<ChatMessage> MessageList {
        get { return messageList; }
    }

    public override void Convert(ByteBuffer buffer) {
        // A fresh list on each Convert keeps earlier messages from piling up, and a count of zero
        // yields an empty list.
        messageList = new List<ChatMessage>();
        type = (ChatMessageType)buffer.ReadInt();
        int length = buffer.ReadInt();
        for(int i = 0; i < length; i++) {
            MessageList.Add(new ChatMessage(buffer));
        }
    }
}
