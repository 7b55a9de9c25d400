/*
 * Static wrappers that show, hide and destroy a panel from either its GameObject or any of its
 * components, and swap an Image's overrideSprite from a Resources path.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面显示、隐藏、销毁与换图的统一入口
/// </summary>
public static class UIManager
{
    public static void Show(GameObject go)
    {
        go.SetActive(true);
    }

    public static void Hide(GameObject go)
    {
        go.SetActive(false);
    }

    public static void Show(Component component)
    {
        component.gameObject.SetActive(true);
    }

    public static void Hide(Component component)
    {
        component.gameObject.SetActive(false);
    }

    /// <summary>
    /// 销毁界面
    /// </summary>
    public static void Dismiss(GameObject go)
    {
        // Destroy takes effect at the end of the frame, so the object is still there for the rest
        // of this one.
        Object.Destroy(go);
    }

    /// <summary>
    /// 按 Resources 路径更换图片
    /// </summary>
    public static void ChangeImage(Image image, string spritePath)
    {
        image.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(spritePath);
    }
}
