/*
 * Shows a splash screen with a downloaded background, waits for a login-success event, then loads
 * the login scene. Start registers with EventBus so that ReceiveSocketSuc can set isConnect, and
 * both Start and the Timer coroutine poll that flag; OnDestroy unregisters. With no network the
 * no-network tip appears at once. With network but no success before the timer runs out, the
 * server-failure tip appears instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Event;
using UnityEngine.SceneManagement;

public class AD : MonoBehaviour
{
    public Image bg;
    public UITipPanel tipPanel;

    /// <summary>
    /// Only ReceiveSocketSuc sets this; Start and Timer read it to decide when to leave for the
    /// login scene.
    /// </summary>
    private bool isConnect;

    void Start()
    {
        EventBus.GetDefault().Register(this);
        LoadBg();
        if (ServerCore.CheckNet())
        {
            // This is only true here if the success event has already been delivered since
            // Register.
            if (isConnect)
            {
                Invoke("OKBtn", 2);
            }
            else
            {
                StartCoroutine(Timer(5));
            }
        }
        else
        {
            ShowTipPanel(false);
        }
    }

    System.Collections.IEnumerator Timer(float time)
    {
        // Traced with time = 5, five one-second passes bring time to 0 and show the server tip.
        // Since 0 >= 0, one more pass runs, so a success during that extra second still calls
        // OKBtn.
        while (time >= 0)
        {
            yield return new WaitForSeconds(1);
            time--;
            if (isConnect)
            {
                Invoke("OKBtn", 1.5f);
                yield break;
            }
            if (time == 0)
            {
                ShowTipPanel(true);
            }
        }
    }

    [Subscribe(CMD.ACTION_LOGIN_SUC)]
    public void ReceiveSocketSuc(string str)
    {
        isConnect = true;
    }

    private void ShowTipPanel(bool isNet)
    {
        UIManager.Show(tipPanel);
        UIAssistCanvasControl.HideLoading();
        tipPanel.SetTip(isNet);
    }

    private void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
        isConnect = false;
    }

    public void OKBtn()
    {
        SceneManager.LoadScene(SceneConstant.LOGIN_PAGE);
    }

    private void LoadBg()
    {
        string url = "http://cdn.game.example/img/share/advertise.png";
        StartCoroutine(LoadNetImage(url));
    }

    IEnumerator LoadNetImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // If the download fails, bg keeps its current sprite.
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            // The rect covers the whole texture and the pivot sits at its centre.
            Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            bg.overrideSprite = sp;
            bg.preserveAspect = true;
        }
    }

    public void ToggleClick(bool isChoice)
    {
        GameConstant.Server.IsDebug = isChoice;
    }

    public void TestClick()
    {
        // The rect starts at the screen origin and spans the full screen.
        StartCoroutine(ScreenshotUtils.DoScreenShot(new Rect(Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1)));
    }
}
