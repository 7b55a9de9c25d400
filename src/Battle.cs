using System;
using MELVANIA.Net;

/// <summary>
/// 战斗相关类
/// </summary>
public class Battle
{
    /// <summary>
    /// Second stage of BaseResponse.Factory; ids matched earlier there never reach this switch.
    /// </summary>
    public static BaseResponse Factory(Protocol p)
    {
        switch (p.CommandId)
        {
            case CommandConstant.BATTLE_ACTION_RECEIVE:
                {
                    return new BattleActionResponse(p);
                }
            // Code-and-message-only commands for battle, handled like those in
            // BaseResponse.Factory.
            case 1311:
            case 1312:
            case 1313:
            case 1314:
            case 1315:
            case 1502:
            // 1503 is also in BaseResponse.Factory, so that case always wins and this one is not
            // reached from there.
            case 1503:
            case 1506:
            case 1507:
            case 1350:
                return new CommonResponse(p);
            case CommandConstant.ROOM_STATUS_UPDATE:
                {
                    return new RoomStatusReceive(p);
                }
            case CommandConstant.BATTLD_TIME_COUND_DOWN:
                {
                    return new CountdownReceive(p);
                }
            case CommandConstant.BATTLE_NODE_REQUEST:
                {
                    return new BattleNodeReceive(p);
                }
            case CommandConstant.BATTLE_ROLE_CHANGE_RECEIVE:
                {
                    return new RoleMessegeChangeReceive(p);
                }
            // Also handled in BaseResponse.Factory, so this case is reached only if Battle.Factory
            // is called directly.
            case CommandConstant.BATTLE_ROB_IDENTITY_RECEIVE:
                {
                    return new BattleRobIdentityReceive(p);
                }
            case CommandConstant.BATTLE_ACTION_RESULT_RECEIVE:
                {
                    return new BattleActionReceive(p);
                }
            case CommandConstant.BATTLE_VOTE_BATTLE_NODE_RPT:
                {
                    return new VoteBattleNodeReceive(p);
                }
            // Same as above: BaseResponse.Factory catches BATTLE_TIME_RECEIVE first.
            case CommandConstant.BATTLE_TIME_RECEIVE:
                {
                    return new BattleTimeReceive(p);
                }
            case CommandConstant.BATTLE_ACTION_LOG_RECEIVE:
            {
                return new BattleActionLogReceive(p);
            }
            case CommandConstant.BATTLE_DEAD_RECEIVE:
            {
                return new DeadReceive(p);
            }
            case CommandConstant.BATTLE_VOTE_RESULT_RECEIVE:
                {
                    return new ExileVoteResultReceive(p);
                }
            case CommandConstant.BATTLE_ELECTION_RANGADE_RECEIVE:
                {
                    return new ElectionRanReceive(p);
                }
            case CommandConstant.BATTLE_RESULT_RECEIVE:
                {
                    return new BattleResultReceive(p);
                }
            case CommandConstant.BATTLE_MASSAGE_RECEIVE:
                {
                    return new WolfKillReceive(p);
                }
            case CommandConstant.BATTLE_RUN_RESULT_RECEIVE:
                {
                    return new RunResultReceive(p);
                }
                case CommandConstant.BATTLE_VOTE_RESULT_RECEIVE_2:
                {
                    return new VoteResultReceive(p);
                }
            case CommandConstant.BATTLE_LOG_RECEIVE:
            {
                return new BattleLogReceive(p);
            }
            case CommandConstant.MIC_STATUS_RECEIVE:
            {
                return new MicStatusReceive(p);
            }
            case CommandConstant.MESSAGE_RECORD_RECEIVE:
            {
                return new ReplayMessageReceive(p);
            }
            case CommandConstant.MIC_ORDER_RECEIVE:
            {
                return new MicOrderNumberReceive(p);
            }
            case CommandConstant.BUDDY_LIST_RESPONSE:
            {
                return new BuddyListReceive(p);
            }
            case CommandConstant.PLAYER_CHAT_MESSAGE_RECEIVE:
            {
                return new ChatMessageReceive(p);
            }
            case CommandConstant.RANKING_LIST_RECEIVER:
            {
                return new RankingListReceive(p);
            }
            case CommandConstant.HOLD_HAND_STATUS_RECEIVE:
            {
                return new HoldDownMicStatusReceive(p);
            }
            case CommandConstant.BATTLE_ROB_IDENRITY_RECEIVE:
            {
                return new RobRoleReceive(p);
            }
                case CommandConstant.GUIDE_RECEIVE:
                {
                    return new GuideReceive(p);
                }
            default:
                // Throwing here makes DispatchMessage log the error and drop the message instead
                // of handing on a null.
                throw new System.Exception("请在工厂方法里面添加对应的case(解析方案 : BaseResponse) ->" + p.CommandId);
        }
    }
}
