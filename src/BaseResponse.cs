/*
 * Base for every parsed server message. The constructor takes a Protocol and records its command
 * id. For server responses it also reads a status code and, for some codes, a message; any body
 * bytes still unread are handed to the subclass's Convert. Pushes skip the code and count as
 * SUCCESS. The static Factory maps a command id to the subclass that parses it and falls back to
 * Battle.Factory for the rest; ServerCore then acts on Code and passes the result on by command
 * id.
 */
using System;
using UnityEngine;
using MELVANIA.Net;

/// <summary>
/// 基础响应类
/// </summary>
[Serializable]
public abstract class BaseResponse
{
    //响应的 命令Id
    private int cmdId;

    //状态码
    private CodeType code = CodeType.INIT;

    //描述信息
    private string message;

    //响应状态对象
    private ByteBuffer byteBuffer;

    /// <summary>
    /// Convert runs inside this base constructor. In a subclass it therefore sees field
    /// initializers, but any assignment in the subclass constructor body runs after Convert and
    /// replaces its result.
    /// </summary>
    public BaseResponse(Protocol p)
    {
        this.cmdId = p.CommandId;
        // A missing or empty body leaves code as INIT and skips Convert; ServerCore then shows
        // this as a toast with the placeholder message.
        if (p.Body != null && p.Body.Length > 0)
        {
            if (p.Type == ProtocolType.SERVER_RESPONE)
            {
                // In a server response the first int is always the status code. For example, a
                // body holding SUCCESS followed by a list leaves the buffer positioned at the list
                // when Convert runs.
                code = (CodeType)p.Body.ReadInt();
                if (code == CodeType.SUCCESS)
                {
                    byteBuffer = p.Body;
                }
                else if (code == CodeType.INIT || code == CodeType.ERROR)
                {
                    // INIT and ERROR carry only a string message. After it is read, no bytes are
                    // handed on, so Convert does not run for these codes.
                    message = p.Body.ReadString();
                }
                else
                {
                    // Any other code keeps the remaining bytes for Convert, just as SUCCESS does.
                    byteBuffer = p.Body;
                }
            }
            else
            {
                // A push carries no code: its payload is the whole body.
                code = CodeType.SUCCESS;
                byteBuffer = p.Body;
            }

        }
        // Convert is called only when unread bytes remain. A SUCCESS with nothing after the code
        // leaves subclass fields at their defaults, such as null lists.
        if (byteBuffer != null && byteBuffer.LeftReadLength > 0)
        {
           Convert(byteBuffer);
        }
    }

    public int CmdId
    {
        get
        {
            return cmdId;
        }
    }

    public CodeType Code
    {
        get
        {
            return code;
        }
    }

    public string Message
    {
        get
        {
            // The placeholder text is returned whenever no message was read; GetString compares
            // against the same text so it can hide it.
            return string.IsNullOrEmpty(message) ? "message is null" : message;
        }
    }

    /// <summary>
    /// 转换成描述字符串
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        // INIT gives an empty string. Other codes give the code name and message, with the
        // placeholder dropped; for example, ERROR with message "full" gives " [code : ERROR
        // message :full] ".
        return code == CodeType.INIT ? string.Empty : " [code : " + Code + " message :" + (Message.Equals("message is null") ? string.Empty : Message) + "] ";
    }

    /// <summary>
    /// 转换网络字节流 为 响应对象
    /// </summary>
    /// <param name="buffer"></param>
    public abstract void Convert(ByteBuffer buffer);

    /// <summary>
    /// 静态工厂方法, 工具化生成对应的响应对象
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public static BaseResponse Factory(Protocol p)
    {
        // Command ids grouped under one case share the same parser class, so their bodies must use
        // the same layout.
        switch (p.CommandId)
        {
            // LOGOUT is ignored, and DispatchMessage logs it as unhandled.
            case CMD.LOGOUT:
                return null;
            case CMD.RECEIVE_OFF_LINE:
                return new OfflineReceive(p);
            case CMD.READY_STATUS:
                return new ReadyStatusReceive(p);
            case CMD.JOIN_ROOM:
            case CMD.EXIT_ROOM:
            case CMD.QUICK_JOIN_ROOM:
            case CMD.CREAT_FACEKILL_ROOM:
            case CMD.JOIN_FACEKILL_ROOM:
            case CMD.VERIFICATION:
            case CMD.PACKAGE_USE_PROP:
            case CMD.DO_IDENTITY_ROB:
            case CMD.STORE_BUY_PROP:
            case CMD.CALL_UP:
            case CMD.SEND_INVITE_CODE:
            case CMD.GET_INVITE_AWARD:
            case CMD.JOIN_SERVICE_AREA:
            case CMD.EXIT_SERVICE_AREA:
            case CMD.SEAT_SIT_STATUS:
                return new CommonResponse(p);
            case CMD.PAY_MESSAGE:
                return new PayReceive(p);
            case CMD.LOGIN:
            case CMD.COMPLETION:
            case CMD.RECEIVE_PLAYER_UPDATE:
                return new LoginResponse(p);
            case CMD.RECEIVE_ROOM_LIST:
                return new RoomListReceive(p);
            case CMD.CREATE_ROOM:
            case CMD.JOIN_CALL_UP_ROOM:
            case CMD.RECEIVE_ROOM_DESTROY:
            case CMD.RECEIVE_ROOM_ITEM:
            case CMD.RECEIVE_OFFLINE_ROOM:
                return new RoomOpreateResponse(p);
            case CMD.RECEIVE_JOIN_ROOM:
            case CMD.RECEIVE_EXIT_ROOM:
                return new RoomPlayerUpdateReceive(p);
            case CMD.RECEIVE_BATTLE_IDENTITY_ROB:
                return new BattleRobIdentityReceive(p);
            case CMD.RECEIVE_SEAT_UPDATE:
                return new SeatUpdateReceive(p);
            case CMD.RECEIVE_BATTLE_TIME_CHANGE:
                return new BattleTimeReceive(p);
            case CMD.RECEIVE_ROLE_MESSEGE_CHANGE:
                return new RoleMessegeChangeReceive(p);
            case CMD.RECEIVE_SPEAK_INFO:
                return new SpeakReceive(p);
            case CMD.RECEIVE_PLAYER_PACKAGE:
                return new PlayerPackageReceive(p);
            case CMD.OPEN_STORE:
                return new StoreMessageReceive(p);
            case CMD.RECEIVE_PLAYER_SKIN:
                return new PlayerSkinReceive(p);
            case CMD.RECEIVE_GIVE_GIFT:
                return new GiveGiftReceive(p);
            case CMD.RECEIVE_INVITE_RESULT:
                return new InviteResultReceive(p);
            case CMD.GET_CDK_AWARD:
                return new CDKReceive(p);
            case CMD.WHETHER_SHOW_CDK:
            {
                return new ReceiveShowCDK(p);
            }
            case CMD.RECEIVE_CALL_UP:
            {
                return new CallUpReceive(p);
            }
            default:
                // Unlisted ids fall through to Battle.Factory, which throws for ids it does not
                // know either; ServerCore.DispatchMessage catches that and only logs it.
                return Battle.Factory(p);
        }
    }
}
