/*
 * Fetches ranking lists per type and caches the successful replies, so switching back to a loaded
 * type redraws from the cache without a new request. Send remembers the requested type because the
 * reply is filed under it.
 */
using UnityEngine;
using System.Collections.Generic;
using MELVANIA.Event;
using MELVANIA.Net;

public class RankingPresenter : BasePresenter
{
    private IRankingBattleView view;
    private RankingType typeCache;

    private Dictionary<RankingType, RankingListReceive> receiveDic = new Dictionary<RankingType, RankingListReceive>();

    public RankingPresenter(IRankingBattleView view)
    {
        this.view = view;
    }

    [Subscribe(CMD.RECEIVE_RANKING)]
    public void RankingReceive(RankingListReceive receive)
    {
        if (receive.Code == CodeType.SUCCESS)
        {
            // The reply carries no type here, so it is stored under the type of the most recent
            // Send; overlapping requests are filed under the later type.
            receiveDic[typeCache] = receive;
            SetReceive(receive);
        }
        else
        {
            // Failed replies are not cached, so the next GetReceive for that type sends a new
            // request.
            UIAssistCanvasControl.ShowToast(receive.Message, ToastStyle.DEFAULT);
        }
    }
    public void GetReceive(RankingType rankingType)
    {
        if (receiveDic.ContainsKey(rankingType))
        {
            SetReceive(receiveDic[rankingType]);
        }
        else
        {
            Send(rankingType);
        }
    }

    private void SetReceive(RankingListReceive receive)
    {
        List<Ranking> rankingLists = receive.RankingList;
        long no = receive.Rank;
        Ranking me = receive.MyRanking;
        view.RankingPanelUpdata(rankingLists, no, me);
    }

    public void Send(RankingType rankingType)
    {
        this.typeCache = rankingType;
        short op = (short) rankingType;
        ServerCore.Send(CMD.RECEIVE_RANKING, ByteBuffer.AllocateObjects(op, 1, 49));
    }
}
