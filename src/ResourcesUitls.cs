/*
 * Loads prefabs and sprites by their path under Resources, through one shared instance that is
 * made on first use; a missing or empty path gives null.
 */
using UnityEngine;

/// <summary>
/// Resources 下预制体与图片的加载。路径相对 Resources 文件夹，不带扩展名（见 ResourcesConstant）。
/// </summary>
public class ResourcesUitls
{
    private static ResourcesUitls instance;

    private ResourcesUitls()
    {
    }

    public static ResourcesUitls GetInstance()
    {
        // Made on the first call; later calls return the same object.
        if (instance == null)
        {
            instance = new ResourcesUitls();
        }
        return instance;
    }

    /// <summary>
    /// 返回预制体本身，由调用者 Instantiate
    /// </summary>
    public GameObject LoadGameObject(string path)
    {
        return Resources.Load<GameObject>(path);
    }

    /// <summary>
    /// 空路径表示该处不显示图片，返回 null
    /// </summary>
    public Sprite LoadSprite(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        // Resources.Load also returns null when no sprite exists at that path.
        return Resources.Load<Sprite>(path);
    }
}
