/*
 * Shows the end-of-game card and closes it after ten seconds. ShowPanel fills the texts and
 * sprites from a GameResult and lets Update fill the experience bar. CloseClick resets the bar and
 * hides the panel. Start installs the screenshot callback, so the capture made by ShareClick is
 * passed on to a WeChat Moments share.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public class UIGameResultPanel : MonoBehaviour
{
    public Text roomType;                     // 房间类型
    public Text startTime;                    // 开始时间
    public Text gameTime;                     // 游戏时长
    public Image gameResult;                  // 游戏结果
    public Text nickName;                     // 昵称
    public Image choiceSkinId;                // 选中皮肤
    public Image roleType;                    // 玩家
    public Text level;                        // 玩家等级    
    public Slider exp;                        // 经验
    private bool isStart;

    void Start()
    {
        ScreenShort();
    }

    void Update() {
        if (isStart)
        {
            // Adds 0.01 per frame until the value reaches 0.7, so a fill from zero takes about 70
            // frames. The 0.7 target is fixed and does not come from the result.
            exp.value += 0.01f;
            if (exp.value >= 0.7f)
            {
                isStart = false;
            }
        }
    }

    public void ShowPanel(GameResult result) {
        isStart = true;
        // 选择玩家头像 
        string skinId = result.ChoiceSkinId;
        string path =  ChoiseSkin.ChageSkinPath(skinId, SkinType.USER_HEAD);
        choiceSkinId.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(path);
        // 房间类型
        roomType.text = EnumUtils.GetDescription(result.RoomType, true);
        // 游戏开始时间
        startTime.text = result.StartTime.ToString("HH:mm");
        // 游戏持续时间
        gameTime.text = (result.GameTime/60) + "分钟";
        // 游戏结果 胜败
        gameResult.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/" + result.Result); ;
        // 玩家昵称
        nickName.text = result.NickName;
        // 玩家身份
        roleType.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/result_" + result.RoleType);
        // 玩家等级
        level.text = "LV." + result.Level;
        // Closes after 10 seconds even if the player never taps close; an earlier pending close is
        // cancelled first. CloseClick also resets the bar for the next showing.
        CancelInvoke("CloseClick");
        Invoke("CloseClick",10f);
    }

    public void CloseClick()
    {
        exp.value = 0;
        UIManager.Hide(gameObject);
    }

    public void ShareClick()
    {
        // The rectangle starts at the origin and spans the full screen width and height.
        Rect rect = new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1f, Screen.height * 1f);           
        StartCoroutine(ScreenshotUtils.DoScreenShot(rect));        
    }

    // 回调接口
    void ScreenShort()
    {
        // Assigns the static callback, so whichever panel set it last receives the screenshot
        // path.
        ScreenshotUtils.OnCallBack = (path) =>
        {
            // 分享方法
            GameApplication.Instance.ShareGameScreen(PlatformType.WeChatMoments, "网杀", "玩网杀，交朋友！社交推理，狂飙演技！", path);
            Debug.Log(path);
        };
    }
}
