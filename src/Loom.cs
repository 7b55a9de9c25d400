/*
 * Runs actions on the main thread that other threads queue. QueueOnMainThread appends under a
 * lock, and each frame Update takes everything queued so far. Update only runs on a component
 * instance, which Initialize creates once and keeps across scenes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主线程调度器：其他线程（Socket 接收线程、System.Timers 回调）把要操作 UI 的代码排进队列，
/// 由主线程在 Update 中依次执行。
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom instance;

    private static readonly object locker = new object();

    private static List<Action> actions = new List<Action>();

    /// <summary>
    /// 创建隐藏的 Loom 对象，跨场景保留，只创建一次
    /// </summary>
    public static void Initialize()
    {
        if (instance != null)
        {
            return;
        }

        GameObject go = new GameObject("Loom");
        go.hideFlags = HideFlags.HideAndDontSave;
        DontDestroyOnLoad(go);
        instance = go.AddComponent<Loom>();
    }

    /// <summary>
    /// 线程安全，可在任意线程调用
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        lock (locker)
        {
            actions.Add(action);
        }
    }

    void Update()
    {
        Action[] current;
        lock (locker)
        {
            // The list is copied and cleared under the lock and the actions run outside it, so
            // other threads never wait on a slow action, and anything queued during the run waits
            // for the next frame.
            current = actions.ToArray();
            actions.Clear();
        }

        for (int i = 0; i < current.Length; i++)
        {
            current[i]();
        }
    }
}
