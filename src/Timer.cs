/*
 * Schedules a callback. The constructor turns a delay into an absolute trigger time in
 * milliseconds and registers the timer with TimerManager under its type. Callback runs every
 * attached handler and logs any exception instead of letting it escape.
 */
using System;
using Utils;
using UnityEngine;

public class Timer : IComparable
{
    public long _triggerTime;
    private TimerEvent _callbackHandler;
    public bool _active;
    public bool _inactiveWhenSceneChange;

    public Timer(float delayTime, TimerEvent callback, int type = 1, bool inactiveWhenSceneChange = true)
    {
        if (type == 1)
        {
            // Type 1 uses game time, so delay 2.5 at Time.time 10 gives 12500.
            _triggerTime = (long)((delayTime + Time.time) * 1000);
        }
        else
        {
            // Other types use wall-clock time: ToFileTime counts 100 ns ticks, so dividing by
            // 10000 gives milliseconds.
            long time = DateTime.Now.ToFileTime() / 10000;
            _triggerTime = (long)(delayTime * 1000) + time;
        }

        _callbackHandler = callback;
        _active = true;
        _inactiveWhenSceneChange = inactiveWhenSceneChange;
        TimerManager.GetInstance().AddTimer(this, type);
    }

    public event TimerEvent _callback
    {
        add { _callbackHandler += value; }
        remove { _callbackHandler -= value; }
    }

    public virtual void Callback()
    {
        if (_callbackHandler != null)
        {
            try
            {
                _callbackHandler();
            }
			catch(Exception e)
            {
                LogSys.Log(e.ToString());
            }
        }
    }

    public int CompareTo(System.Object other)
    {
        // The comparison is reversed, so a sort using it puts the latest trigger first.
        return (other as Timer)._triggerTime.CompareTo(_triggerTime);
    }
}
