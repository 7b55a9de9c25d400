using System;
using System.Collections.Generic;
using System.Threading;
using System.Timers;

public class GameTimer
{
    private static Dictionary<string, System.Timers.Timer> timers = new Dictionary<string, System.Timers.Timer>();

    private static object timerLock = new object();

    public static void Execute(string key, int countDown, Action<int> action)
    {
        StopTimerByKey(key);
        System.Timers.Timer timer = new System.Timers.Timer(1000);
        timers.Add(key, timer);
        timer.Elapsed += (object s, ElapsedEventArgs e) =>
        {
            OnTick(key, ref countDown, action);
        };
        timer.Start();
        Thread.CurrentThread.IsBackground = false;
          
    }

    private static void OnTick(string key, ref int countdown, Action<int> action)
    {
        
        Thread.Sleep(1);
        lock (timerLock)
        {
            countdown--;
            if (action != null && !IsStop(key))
            {
                action(countdown);
            }

            if (countdown <= 0)
            {
                StopTimerByKey(key);
            }
        }
    }

    public static void Stop()
    {
        foreach (System.Timers.Timer timer in timers.Values)
        {
            if (timer != null && timer.Enabled)
            {
                timer.Stop();
            }
        }
        timers.Clear();
    }

    public static void StopTimerByKey(string key)
    {
        if (timers != null && timers.ContainsKey(key))
        {
            System.Timers.Timer timer = timers[key];
            if (timer != null && timer.Enabled)
            {
                timer.Stop();
            }
            timers.Remove(key);
        }
    }

    private static bool IsStop(string key)
    {
        return timers == null || !timers.ContainsKey(key);
    }
}
