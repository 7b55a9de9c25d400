/*
 * Captures a screen rectangle in a coroutine: it reads the pixels into a texture, writes them as
 * PNG under persistentDataPath and passes the path to the shared OnCallBack.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 截屏：把屏幕区域保存为 PNG，完成后把文件路径交给 OnCallBack（分享时使用）。
/// </summary>
public static class ScreenshotUtils
{
    public static Action<string> OnCallBack;

    public static IEnumerator DoScreenShot(Rect rect)
    {
        // 等这一帧画完再读屏幕
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        byte[] bytes = texture.EncodeToPNG();

        // The name has one-second precision, so two shots in the same second share a path and the
        // second write replaces the first.
        string path = Application.persistentDataPath + "/ScreenShot_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".png";
        File.WriteAllBytes(path, bytes);

        if (OnCallBack != null)
        {
            OnCallBack(path);
        }
    }
}
