/*
 * Second stage of the response factory, reached from BaseResponse.Factory's default branch. It
 * maps battle, microphone, chat, ranking, buddy and guide command ids to their parser classes and
 * throws for any id it does not list. When called from BaseResponse.Factory, a command listed in
 * both switches never reaches this one, because the first switch has already returned.
 */
using System;
using MELVANIA.Net;

/// <summary>
/// 战斗相关类
/// </summary>
public class Battle
{
    public static BaseResponse Factory(Protocol p)
    {
        switch (p.CommandId)
        {
            case CMD.DO_BATTLE_ACTION:
                {
                    return new BattleActionResponse(p);
                }
            case CMD.DO_STOP_SPEAK:
            case CMD.RECEIVE_SORT_MIC:
            case CMD.RECEIVE_MIC_COMPETE:
            case CMD.RECEIVE_MIC_BAN:
            case CMD.HOLD_DOWN_SPEAK:
            case CMD.DO_GIVE_PROP:
            // DO_IDENTITY_ROB is also in BaseResponse.Factory, so that case always wins and this one is not
            // reached from there.
            case CMD.DO_IDENTITY_ROB:
            case CMD.USE_TIME_CARD:
            case CMD.USE_SHOW_CARD:
            case CMD.SEND_MESSSAGE:
                return new CommonResponse(p);
            case CMD.RECEIVE_ROOM_STATUS:
                {
                    return new RoomStatusReceive(p);
                }
            case CMD.RECEIVE_COUNTDOWN_TIME:
                {
                    return new CountdownReceive(p);
                }
            case CMD.RECEIVE_BATTLE_NODE:
                {
                    return new BattleNodeReceive(p);
                }
            // Also listed in BaseResponse.Factory, which returns the same parser class first when
            // the call comes from there.
            case CMD.RECEIVE_ROLE_MESSEGE_CHANGE:
                {
                    return new RoleMessegeChangeReceive(p);
                }
            // Likewise matched first by BaseResponse.Factory, which uses the same parser class.
            case CMD.RECEIVE_BATTLE_IDENTITY_ROB:
                {
                    return new BattleRobIdentityReceive(p);
                }
            case CMD.RECEIVE_BATTLE_ACTION:
                {
                    return new BattleActionReceive(p);
                }
            case CMD.RECEIVE_BATTLE_VOTE:
                {
                    return new VoteBattleNodeReceive(p);
                }
            // Same as above: BaseResponse.Factory catches RECEIVE_BATTLE_TIME_CHANGE first.
            case CMD.RECEIVE_BATTLE_TIME_CHANGE:
                {
                    return new BattleTimeReceive(p);
                }
            case CMD.RECEIVE_BATTLE_ACTION_RESULT:
            {
                return new BattleActionLogReceive(p);
            }
            case CMD.RECEIVE_BATTLE_DEAD_LIST:
            {
                return new DeadReceive(p);
            }
            case CMD.RECEIVE_BATTLE_EXILE_VOTE_RESULT:
                {
                    return new ExileVoteResultReceive(p);
                }
            case CMD.RECEIVE_BATTLE_EXILE_RAN_LIST:
                {
                    return new ElectionRanReceive(p);
                }
            case CMD.RECEIVE_BATTLE_RESULT:
                {
                    return new BattleResultReceive(p);
                }
            case CMD.RECEIVE_WOLF_KILL_ACTION:
                {
                    return new WolfKillReceive(p);
                }
            case CMD.RECEIVE_RAN_RESULT:
                {
                    return new RunResultReceive(p);
                }
                case CMD.RECEIVE_VOTE_RESULT:
                {
                    return new VoteResultReceive(p);
                }
            case CMD.RECEIVE_BATTLE_LOG:
            {
                return new BattleLogReceive(p);
            }
            case CMD.RECEIVE_MIC_STATUS:
            {
                return new MicStatusReceive(p);
            }
            case CMD.RECEIVE_REPLAY_MESSAGE:
            {
                return new ReplayMessageReceive(p);
            }
            case CMD.RECEIVE_MIC_ORDERNUMER:
            {
                return new MicOrderNumberReceive(p);
            }
            case CMD.RECEIVE_BUDDY_LIST:
            {
                return new BuddyListReceive(p);
            }
            case CMD.RECEIVE_CHAT_MESSAGE:
            {
                return new ChatMessageReceive(p);
            }
            case CMD.RECEIVE_RANKING:
            {
                return new RankingListReceive(p);
            }
            case CMD.RECEIVE_HOLD_MIC_STATUS:
            {
                return new HoldDownMicStatusReceive(p);
            }
            case CMD.RECEIVE_ROB_ROLE:
            {
                return new RobRoleReceive(p);
            }
                case CMD.GUIDE:
                {
                    return new GuideReceive(p);
                }
            default:
                // The exception text ends with the unknown id, for example "->1234". ServerCore
                // logs it and drops the message, so a new server command needs a case here or in
                // BaseResponse.Factory.
                throw new System.Exception("请在工厂方法里面添加对应的case(解析方案 : BaseResponse) ->" + p.CommandId);
        }
    }
}
