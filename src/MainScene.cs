/*
 * Unity test screen whose button handlers drive RealTimeVoiceManager: joining and leaving a room,
 * toggling mic and speaker, and loading the Login scene. Update polls the manager every frame, and
 * its log events are appended to an on-screen text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Net.Sockets;
using UnityEngine.SceneManagement;

public class MainScene : MonoBehaviour
{
    public Text text;
    private string cacheStr = string.Empty;
    void Start()
    {
        // Paired with the unsubscribe in OnDestroy, so the manager stops calling into this scene
        // once it is destroyed.
        RealTimeVoiceManager.GetInstance().LogEvent += LogEventhah;
    }

    public void LogEventhah(string log)
    {
        textShow(log);
    }

    void Update()
    {
        RealTimeVoiceManager.GetInstance().Poll();
    }

    public void JoinRoom()
    {
        RealTimeVoiceManager.GetInstance().JoinRoom("10", 15000);
    }

    public void QuitRoom()
    {
        RealTimeVoiceManager.GetInstance().QuitRoom(15000);
    }

    public void OpenCloseMic()
    {
        if (RealTimeVoiceManager.GetInstance().OpenCloseMic())
        {
            textShow("开麦");

        }
        else
        {
            textShow("关麦");
        }
    }

    public void OpenCloseSpeaker()
    {
        RealTimeVoiceManager.GetInstance().OpenCloseSpeaker();
    }

    public void SwitchScene()
    {
        SceneManager.LoadScene("Login");
    }
    public void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Voice OnApplicationPause: " + pauseStatus);
    }

    private void textShow(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            str = string.Empty;
        }
        // Every message is appended to one growing string, so the text shows the whole history,
        // one line per message; null becomes an empty line.
        cacheStr += "\n" + str;
        if (text != null)
        {
            text.text = cacheStr;
        }
        
    }

    void OnDestroy()
    {
        RealTimeVoiceManager.GetInstance().LogEvent -= LogEventhah;
        RealTimeVoiceManager.GetInstance().QuitRoom(15000);
    }
}
