/*
 * Parses one battle action from a ByteBuffer. It reads a short action type and an int status, then
 * chooses from the pair which payload class, if any, reads the rest. CommonAction holds a seat
 * number; SeerAction adds a camp and WitchAction adds a poison flag, each reading after the base
 * seat int. Obj is left null, and nothing more is read, for combinations with no branch. Callers
 * must therefore type-check Obj.
 */
using System;
using MELVANIA.Net;

/// <summary>
/// 战斗操作类.
/// </summary>
public class BattleAction
{
    private BattleActionType actionType;
    private ActionStatus status;
    private object obj;
    private Action<BattleActionType> delegateAction;
    /// <summary>
    /// 战斗操作类构造方法.
    /// </summary>
    /// <param name="buffer">战斗信息消息缓存.</param>
    public BattleAction(ByteBuffer buffer)
    {
        // The order is fixed by the wire format: the short type comes first, then the int status,
        // then the payload the branches below read.
        actionType = (BattleActionType)buffer.ReadShort();
        status = (ActionStatus)buffer.ReadInt();
        //女巫
        if (status == ActionStatus.WITCH)
        {
            // With WITCH status only RESUCE and GUARD read a payload. Any other type, such as
            // KILL, leaves Obj null even though it would read a CommonAction without that status.
            if (actionType == BattleActionType.RESUCE)
            {
                obj = new WitchAction(buffer);
            }
            //狼人 女巫 猎人 守卫
            else if (actionType == BattleActionType.GUARD )
            {
                // A WITCH-status GUARD reads only a seat number.
                obj = new CommonAction(buffer);
            }
        }
        else if (actionType == BattleActionType.KILL || actionType == BattleActionType.GUARD
                 || actionType == BattleActionType.SHOOT || actionType == BattleActionType.TRANSFER_POLICE)
        {
            obj = new CommonAction(buffer);
        }
        else if(actionType == BattleActionType.SELECT) { 
            obj = new SeerAction(buffer);
        }
    }
    

    /// <summary>
    /// 操作类型.
    /// </summary>
    public BattleActionType ActionType
    {
        get
        {
            return actionType;
        }

        set
        {
            actionType = value;
        }
    }
    /// <summary>
    /// 状态（3：猎人，2：五种情况）
    /// </summary>
    public ActionStatus Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
        }
    }
    /// <summary>
    /// 各种类型.
    /// </summary>
    public object Obj
    {
        get
        {
            return obj;
        }

        set
        {
            obj = value;
        }
    }
    

    /// <summary>
    /// Not set by the constructor; it stays null until a caller assigns it.
    /// </summary>
    public Action<BattleActionType> DelegateAction
    {
        get
        {
            return delegateAction;
        }

        set
        {
            delegateAction = value;
        }
    }
}
/// <summary>
/// 守卫，女巫解药，女巫毒药，猎人开枪.
/// </summary>
public class CommonAction
{
    private int no;

    /// <summary>
    /// 座位号.
    /// 
    /// </summary>
    public int No
    {
        get
        {
            return no;
        }

        set
        {
            no = value;
        }
    }

    public CommonAction() { }
    public CommonAction(ByteBuffer buffer)
    {
        // The seat number is the first int of every payload, which the subclasses rely on by
        // calling this constructor before reading their own field.
        no = buffer.ReadInt();
    }
}
/// <summary>
/// 预言家.
/// </summary>
public class SeerAction : CommonAction
{
    private BattleCamp camp;

    public SeerAction() { }
    public SeerAction(ByteBuffer buffer):base(buffer)
    {
        //o - 好人，1 - 狼人.
        camp = (BattleCamp)buffer.ReadInt();
    }
    public BattleCamp Camp
    {
        get
        {
            return camp;
        }

        set
        {
            camp = value;
        }
    }
}
/// <summary>
/// 女巫.
/// </summary>
public class WitchAction : CommonAction
{
    //小于0时没有毒药
    private bool havePoison;

    public WitchAction() { }

    public WitchAction(ByteBuffer buffer) : base(buffer)
    {
        // Only exactly 1 gives true; 0, 2 or any negative value gives false.
        havePoison = buffer.ReadInt() == 1 ? true : false;
    }

    public bool HavePoison
    {
        get
        {
            return havePoison;
        }

        set
        {
            havePoison = value;
        }
    }
}
