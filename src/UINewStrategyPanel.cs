/*
 * A guide screen with four scrollable sections. Start registers it with GameBackControl and calls
 * GuideUtils for the NEW guide. Closing loads the scene index stored under "scene", and each
 * Recover method scrolls one section back to the top.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UINewStrategyPanel : MonoBehaviour, IBaseExit
{
    public RectTransform roleIntroductionContent;
    public RectTransform gameFlowContent;
    public RectTransform gameTermsContent;
    public RectTransform standarContent;

    private void Start()
    {
        GameBackControl.setCurrentViewInteface(this);
        GuideUtils.GeTCompleteBoot(GuideType.NEW, (int)BootVersion.VERSION_FIRST);
    }

    public void CloseBtn()
    {
        // With no saved value GetInt returns 0, so scene index 0 loads.
        int sceneID = PlayerPrefs.GetInt("scene");
        SceneManager.LoadScene(sceneID);
    }

    #region 随机目录的滑动
    public void RoleIntroductionRecover()
    {
        ContentTopRecover(roleIntroductionContent);
    }
    public void GameFlowContentRecover()
    {
        ContentTopRecover(gameFlowContent);
    }
    public void GameTermsContentRecover()
    {
        ContentTopRecover(gameTermsContent);
    }

    public void StandarContentRecover()
    {
        ContentTopRecover(standarContent);
    }

    private void ContentTopRecover(RectTransform go)
    {
        float x = go.GetComponent<RectTransform>().offsetMax.x;
        // Keeps the right offset and sets the top offset to 0, so offsetMax (0, 350) becomes (0,
        // 0).
        go.GetComponent<RectTransform>().offsetMax = new Vector2(x, 0);
    }
    #endregion

    public void Exit()
    {
        CloseBtn();
    }
}
