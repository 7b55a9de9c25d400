/*
 * Drives the settings panel's two on/off sliders, sound effects and background music, whose states
 * live in PlayerPrefs as 1 (on) or 0 (off). Each toggle flips the stored flag and then redraws its
 * slider and handle image from the stored value, so the UI follows PlayerPrefs rather than the
 * slider's own position. Start syncs both sliders at load. The panel also closes the nested
 * game-rule panel and scrolls its content back to the top.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomSettingPanel : MonoBehaviour, IBaseExit
{
    public Slider audioSlider;
    public Image audioHandle; // 外表
    public Slider musicSlider;
    public Image musicHandle; // 外表
    public GameObject gameRulePanel;
    public RectTransform gameRuleContent;

    void Start()
    {
        // A key that was never set reads as 0, so both sliders then show as off.
        BtnChangeSoundImage(audioSlider, audioHandle);
        BtnChangeBGMImage(musicSlider, musicHandle);
    }

    /// <summary>
    /// 开关sound
    /// </summary>
    public void AudioOn()
    {
        ChangeSoundPlaying();
        BtnChangeSoundImage(audioSlider, audioHandle);
    }

    private void ChangeSoundPlaying()
    {
        // Only the stored flag changes here; unlike ChangeBGMPlaying, nothing in this method
        // starts or stops playback.
        int isOn = PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY);
        if (isOn == 1)
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY, 0);
        }
        else
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY, 1);
        }
    }

    public void BtnChangeSoundImage(Slider slider, Image image)
    {
        int Soundplay = PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY);

        // Any stored value other than 0 counts as on.
        if (Soundplay == 0)
        {
            slider.value = 0;
            UIManager.ChangeImage(image, "Images/Home/Setting/slideBtnOff");
        }
        else
        {
            slider.value = 1;
            UIManager.ChangeImage(image, "Images/Home/Setting/slideBtnOn");
        }
    }

    /// <summary>
    /// 开关bgm
    /// </summary>
    public void MusicOn()
    {
        ChangeBGMPlaying();
        BtnChangeBGMImage(musicSlider, musicHandle);
    }

    private void ChangeBGMPlaying()
    {
        if (PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY) == 1)
        {
            AudioController.Instance.BGMStop();
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY, 0);
        }
        else
        {
            // Turning music on plays the NightBGM clip and turning it off calls BGMStop; in both
            // cases the flag is written after the audio call.
            AudioController.Instance.BGMPlay("NightBGM", 1);
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY, 1);
        }
    }

    private void BtnChangeBGMImage(Slider slider, Image image)
    {
        int musicPlay = PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY);

        if (musicPlay == 0)
        {
            slider.value = 0;
            UIManager.ChangeImage(image, "Images/Home/Setting/slideBtnOff");
        }
        else
        {
            slider.value = 1;
            UIManager.ChangeImage(image, "Images/Home/Setting/slideBtnOn");
        }
    }

    /// <summary>
    /// 游戏规则content复原
    /// </summary>
    public void GameRuleContentRecover()
    {
        ContentTopRecover(gameRuleContent);
    }

    /// <summary>
    /// 关闭游戏规则面版
    /// </summary>
    public void CloseGameRulePanel()
    {
        UIManager.Hide(gameRulePanel);
        GameRuleContentRecover();
    }

    /// <summary>
    /// 关闭设置面版
    /// </summary>
    public void CloseClicl()
    {
        // Pops this panel from GameBackControl's back stack before hiding; CloseAll hides without
        // that step.
        GameBackControl.ClearLastPanel();
        UIManager.Hide(gameObject);
    }

    public void CloseAll()
    {
        // Hides the rule panel and resets its scroll first, then hides this panel.
        CloseGameRulePanel();
        UIManager.Hide(gameObject);
    }

    /// <summary>
    /// content顶部复位
    /// </summary>
    private void ContentTopRecover(RectTransform go)
    {
        // Keeps the right offset and zeroes the top offset, which puts the scrolled content back
        // at the top of its viewport.
        float px = go.GetComponent<RectTransform>().offsetMax.x;
        go.GetComponent<RectTransform>().offsetMax = new Vector2(px, 0);
    }

    public void Exit()
    {
        // The back-button path closes the panel the same way as the close button.
        CloseClicl();
    }
}
