/*
 * Shows a log window that can be toggled open and closed; its title displays the current time
 * every frame, and its text holds a capped, newline-separated buffer of appended messages.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class UILog : MonoBehaviour {

    public Text title;
    public Text content;
    public Text buttonText;
    public GameObject UIlog;
    public Scrollbar scrollBar;

    private RectTransform rectTransform;
    /// <summary>
    /// True means the next toggle click will show the log rather than hide it.
    /// </summary>
    private bool isShow = true;

    private StringBuilder sb = new StringBuilder();

    private Vector3 rotateV3 = new Vector3(0, 0, 180);

    void Start () {
        rectTransform = GetComponent<RectTransform>();
    }
	
	void Update () {
        title.text = DateTime.Now.ToString();
    }

    /// <summary>
    /// 打开/关闭日志界面点击事件
    /// </summary>
    public void ShowAndHideClick()
    {
        if (!isShow)
        {
            UIManager.Hide(UIlog);
            buttonText.text = "打开日志";
        }
        else
        {
            UIManager.Show(UIlog);
            buttonText.text = "关闭日志";
        }
        // Resets the scrollbar to zero on every show or hide.
        scrollBar.value = 0f;
        isShow = !isShow;
    }

    /// <summary>
    /// 增加日志
    /// </summary>
    /// <param name="log"></param>
    public void AddLog(string log)
    {
        if (string.IsNullOrEmpty(log))
            return;
        // Once the buffer passes 500 characters, the oldest 300 are trimmed; for example, 510
        // characters become 210 before the new entry is appended.
        if (sb.ToString().Length > 500)
            sb.Remove(0, 300);
        sb.Append(log);
        sb.Append("\n");
        content.text = sb.ToString();
    }
	
}
