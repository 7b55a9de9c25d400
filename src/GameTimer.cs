/*
 * Runs per-key countdowns on System.Timers.Timer instances that fire once a second on thread-pool
 * threads. Each tick lowers the count, reports it to the caller's action and removes the timer
 * once the count reaches zero. Starting a key again replaces its old timer. One lock guards every
 * access to the shared dictionary, and ticks from a timer that is no longer registered under its
 * key are ignored.
 */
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
        lock (timerLock)
        {
            // Any countdown already running under the same key is stopped first, so Add cannot
            // fail on a duplicate key.
            StopTimerByKey(key);
            System.Timers.Timer timer = new System.Timers.Timer(1000);
            timers.Add(key, timer);
            timer.Elapsed += (object s, ElapsedEventArgs e) =>
            {
                // The action is invoked on a thread-pool thread, not on Unity's main thread.
                OnTick(key, timer, ref countDown, action);
            };
            timer.Start();
        }
        Thread.CurrentThread.IsBackground = false;
          
    }

    private static void OnTick(string key, System.Timers.Timer timer, ref int countdown, Action<int> action)
    {
        
        Thread.Sleep(1);
        lock (timerLock)
        {
            // Example: Execute with countDown 3 calls the action with 2, 1 and 0 on three ticks,
            // and the third tick then removes the timer.
            countdown--;
            if (action != null && !IsStop(key, timer))
            {
                action(countdown);
            }

            if (countdown <= 0 && !IsStop(key, timer))
            {
                StopTimerByKey(key);
            }
        }
    }

    public static void Stop()
    {
        lock (timerLock)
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
    }

    public static void StopTimerByKey(string key)
    {
        lock (timerLock)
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
    }

    /// <summary>
    /// A tick of a timer that was stopped, or replaced under the same key, counts as stopped.
    /// </summary>
    private static bool IsStop(string key, System.Timers.Timer timer)
    {
        return timers == null || !timers.ContainsKey(key) || timers[key] != timer;
    }
}
