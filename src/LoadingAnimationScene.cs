/*
 * Shows a loading prefab that survives scene loads, then loads a scene and destroys the prefab
 * once that scene is active. LoadNewScene must run before the BeginLoading coroutine reaches its
 * second step, because that step adds the watcher component to the object LoadNewScene stored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 切换场景时的加载界面：LoadNewScene 显示加载预制体（跨场景保留），
/// BeginLoading 加载场景，新场景成为当前场景后移除加载界面。
/// </summary>
public class LoadingAnimationScene : MonoBehaviour
{
    private static GameObject loadingScene;

    /// <summary>
    /// 要等待的场景
    /// </summary>
    private string sceneName;

    /// <summary>
    /// 显示加载界面
    /// </summary>
    public static void LoadNewScene(string prefabPath)
    {
        loadingScene = Instantiate(ResourcesUitls.GetInstance().LoadGameObject(prefabPath));
        DontDestroyOnLoad(loadingScene);
    }

    /// <summary>
    /// 加载场景的协程
    /// </summary>
    public static IEnumerator BeginLoading(string sceneName)
    {
        // 先让加载界面显示一帧
        yield return null;
        loadingScene.AddComponent<LoadingAnimationScene>().sceneName = sceneName;
        SceneManager.LoadScene(sceneName);
    }

    void Update()
    {
        // LoadScene completes on a later frame, so the prefab stays on screen until the name
        // matches.
        if (SceneManager.GetActiveScene().name == sceneName)
        {
            Destroy(gameObject);
        }
    }
}
