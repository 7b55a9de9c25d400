/*
 * Both methods assign the value first, then show the element when it is non-null and hide it when
 * it is null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置图片与文字；传入 null 时隐藏该元素，传入内容时显示它。
/// </summary>
public static class ResourcesUIUtils
{
    public static void SetSprite(Image image, Sprite sprite)
    {
        image.overrideSprite = sprite;
        image.gameObject.SetActive(sprite != null);
    }

    public static void SetText(Text text, string content)
    {
        text.text = content;
        text.gameObject.SetActive(content != null);
    }
}
