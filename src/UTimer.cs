using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A one-shot countdown; Core calls Update once a frame.
/// </summary>
public class UTimer
{
    private static List<UTimer> timers = new List<UTimer>();

    private Action callback;
    private double timeLeft;

    public static UTimer SetTimeout(Action callback, float seconds)
    {
        UTimer timer = new UTimer();
        timer.callback = callback;
        timer.timeLeft = seconds;
        timers.Add(timer);
        return timer;
    }

    public static void Update()
    {
        foreach (UTimer timer in timers.ToArray())
        {
            timer.timeLeft -= Time.deltaTime;
            // Remove fails for a timer stopped earlier in this frame, so it is not called.
            if (timer.timeLeft <= 0 && timers.Remove(timer))
                timer.callback();
        }
    }

    public void Stop()
    {
        timers.Remove(this);
    }

    /// <summary>
    /// The time left rounded up, two digits each: "MM:SS" gives minutes and seconds, "HH:MM" hours
    /// and minutes.
    /// </summary>
    public string GetTimeString(string format)
    {
        int seconds = (int)Math.Ceiling(Math.Max(timeLeft, 0f));
        if (format == "HH:MM")
            return (seconds / 3600).ToString("00") + ":" + (seconds % 3600 / 60).ToString("00");
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
