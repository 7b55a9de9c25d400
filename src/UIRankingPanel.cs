using System.Collections.Generic;
using UnityEngine;

public class UIRankingPanel : MonoBehaviour,IRankingBattleView,IBaseExit,IBaseView
{
    public RankingPresenter presenter;
    public UIRankingInfoPanel rankingInfoPanel;
    /// <summary>
    /// Holds the category of the last request, so RankingPanelUpdata passes whichever tab was
    /// chosen most recently to the info panel.
    /// </summary>
    private RankingType rankType;
    // Use this for initialization
    void Start()
    {
        GameBackControl.setCurrentViewInteface(this);
        presenter = new RankingPresenter(this);
        presenter.OnStart();
        // Opens on the charm ranking: the first request goes through Send, while the tab handlers
        // use GetReceive.
        rankType = RankingType.CHARM;
        presenter.Send(rankType);
    }

    private void OnDestroy()
    {
        presenter.OnDestroy();
    }

    public void RankingPanelUpdata(List<Ranking> rankingList, long rank, Ranking myRanking)
    {
        rankingInfoPanel.RankingInfoUpdata(rankingList, rank, myRanking,rankType);
    }

    public void CharmClick(bool isOn)
    {
        rankType = RankingType.CHARM;
        presenter.GetReceive(rankType);
    }

    public void CompositeClick(bool isOn)
    {
        rankType = RankingType.COMPOSITE;
        presenter.GetReceive(rankType);
    }

    public void WealthClick(bool isOn)
    {
        rankType = RankingType.WEALTH;
        presenter.GetReceive(rankType);
    }

    public void CloseClick()
    {
        // PlayerPrefs.GetInt returns 0 when the "scene" key was never set, which loads build index
        // 0.
        var scene = PlayerPrefs.GetInt("scene");
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
    }

    public void Exit()
    {
        CloseClick();
    }

    public void ShowToast(string content, ToastStyle style)
    {
        UIAssistCanvasControl.ShowToast(content, style);
    }
}
