using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Millisecond timers on game time (Time.time) and frame timers. It has no driver of its own: the
/// scene's Update calls AdvanceTime on everything in timerList once per frame. A timer never fires
/// in the call that sets it, and the same method may be set more than once.
/// </summary>
public class TimerManager : PureSingleton<TimerManager>, IAnimatable
{
    public static List<IAnimatable> timerList = new List<IAnimatable>();

    private class TimerHandler
    {
        public bool repeat;
        public bool userFrame;
        public int delay;
        public long exeTime;
        public Delegate method;
        public Action call;
    }

    private List<TimerHandler> handlers = new List<TimerHandler>();
    private long currFrame;

    public TimerManager()
    {
        timerList.Add(this);
    }

    private long currentTime
    {
        get { return (long)(Time.time * 1000); }
    }

    public void AdvanceTime()
    {
        currFrame++;
        // Handlers may clear or set timers while they run, so work on a copy and skip the cleared.
        foreach (TimerHandler handler in handlers.ToArray())
        {
            if (!handlers.Contains(handler))
            {
                continue;
            }
            long t = handler.userFrame ? currFrame : currentTime;
            if (t < handler.exeTime)
            {
                continue;
            }
            if (handler.repeat)
            {
                // Late frames don't pile up calls: the loop keeps its schedule and fires once.
                while (t >= handler.exeTime)
                {
                    handler.exeTime += handler.delay;
                }
            }
            else
            {
                handlers.Remove(handler);
            }
            handler.call();
        }
    }

    private void create(bool userFrame, bool repeat, int delay, Delegate method, Action call)
    {
        TimerHandler handler = new TimerHandler();
        handler.userFrame = userFrame;
        handler.repeat = repeat;
        handler.delay = delay;
        handler.exeTime = delay + (userFrame ? currFrame : currentTime);
        handler.method = method;
        handler.call = call;
        handlers.Add(handler);
    }

    /// <summary>
    /// 定时执行一次（毫秒）
    /// </summary>
    public void doOnce(int delay, Handler method)
    {
        create(false, false, delay, method, () => method());
    }

    public void doOnce<T1>(int delay, Handler<T1> method, T1 arg1)
    {
        create(false, false, delay, method, () => method(arg1));
    }

    public void doOnce<T1, T2, T3>(int delay, Handler<T1, T2, T3> method, T1 arg1, T2 arg2, T3 arg3)
    {
        create(false, false, delay, method, () => method(arg1, arg2, arg3));
    }

    public void doOnce<T1, T2, T3, T4>(int delay, Handler<T1, T2, T3, T4> method, T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        create(false, false, delay, method, () => method(arg1, arg2, arg3, arg4));
    }

    /// <summary>
    /// 定时重复执行（毫秒），until cleared
    /// </summary>
    public void doLoop(int delay, Handler method)
    {
        create(false, true, delay, method, () => method());
    }

    /// <summary>
    /// 每隔几帧重复执行
    /// </summary>
    public void doFrameLoop(int delay, Handler method)
    {
        create(true, true, delay, method, () => method());
    }

    /// <summary>
    /// 清理定时器：every timer set with an equal delegate
    /// </summary>
    public void clearTimer(Handler method)
    {
        clear(method);
    }

    public void clearTimer<T1>(Handler<T1> method)
    {
        clear(method);
    }

    public void clearTimer<T1, T2, T3>(Handler<T1, T2, T3> method)
    {
        clear(method);
    }

    public void clearAllTimer()
    {
        handlers.Clear();
    }

    private void clear(Delegate method)
    {
        handlers.RemoveAll(h => h.method.Equals(method));
    }
}
