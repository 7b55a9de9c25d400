using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/** 排行榜 */
public interface IRankingBattleView : IBaseView {
	/** 更新排行榜 */
	void RankingPanelUpdata (List<Ranking> rankingList,long rank,Ranking myRanking);
}
