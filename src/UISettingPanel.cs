/*
 * Settings menu that slides in through the inherited menu movement. It stores a sound on/off flag
 * in PlayerPrefs and keeps the slider and handle image in step with it. It also offers logout.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MELVANIA.Event;

public class UISettingPanel : UIMenuMovePanel {
    public Slider audioSlider;
    public Image audioHandle;
    void Start()
    {
        // Brings the slider and handle image in line with the stored flag when the panel starts.
        BtnChangeSoundImage(audioSlider, audioHandle);
    }

    #region 按钮监听事件
    public void AudioOn()
    {
        ChangeSoundPlaying();
        BtnChangeSoundImage(audioSlider, audioHandle);
    }
    #endregion

    #region 内部逻辑实现

    /// <summary>
    /// 更改声音的开与关
    /// </summary>
    private void ChangeSoundPlaying()
    {      
        int value = PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY);
        // Stored 1 becomes 0 and any other value becomes 1. A missing key reads as 0 under the
        // PlayerPrefs default, so the first toggle stores 1.
        if (value == 1)
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY, 0);
        }
        else
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY, 1);
        }
    }

    /// <summary>
    /// 更改按钮状态
    /// </summary>
    private void BtnChangeSoundImage(Slider slider, Image image)
    {
        int value = PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY);
        // Only 0 shows off; any other stored value shows on.
        if (value == 0)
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
    #endregion

    /// <summary>
    /// 清理缓存
    /// </summary>
    public void Clear()
    {
        UIAssistCanvasControl.ShowToast("清理完成",ToastStyle.DEFAULT);
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void Logout()
    {

        LoginCore.Out();
        // Sends LOGOUT before the scene load, while this object and the connection still exist.
        ServerCore.Send(CMD.LOGOUT, false);
        SceneManager.LoadScene("Login");
        // LoadScene switches scenes at the end of the frame, so these calls still run on this
        // object.
        DCAccount.logout();
        AudioController.Instance.BGMStop();
    }
}
