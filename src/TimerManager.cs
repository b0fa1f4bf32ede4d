using UnityEngine;

public delegate void TimerEvent();

/// <summary>
/// Fires the timers whose trigger time has come, each on its type's clock (type 1: game time in
/// ms; other types: wall time in ms). It lives on a GameObject of its own and ticks in its Update.
/// </summary>
public class TimerManager : MonoBehaviour
{
    private static TimerManager _instance;
    private PriorityQueue<Timer> _gameTimers = new PriorityQueue<Timer>();
    private PriorityQueue<Timer> _wallTimers = new PriorityQueue<Timer>();

    public static TimerManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("TimerManager").AddComponent<TimerManager>();
        }
        return _instance;
    }

    public void AddTimer(Timer timer, int type)
    {
        (type == 1 ? _gameTimers : _wallTimers).Push(timer);
    }

    private void Update()
    {
        Fire(_gameTimers, (long)(Time.time * 1000));
        Fire(_wallTimers, System.DateTime.Now.ToFileTime() / 10000);
    }

    // Timer compares a later trigger time as smaller, so the queue's top is the earliest-due timer.
    private static void Fire(PriorityQueue<Timer> timers, long now)
    {
        while (timers.Count > 0 && timers.Top()._triggerTime <= now)
        {
            Timer timer = timers.Pop();
            if (timer._active) timer.Callback();
        }
    }
}
