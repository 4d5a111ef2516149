using UnityEngine;

/// <summary>
/// Counts down whole seconds and builds "hh:mm:ss" text.
/// </summary>
public class CountDown : MonoSingletion<CountDown>
{
    // Public so the inspector sets it: the engine makes the component without the constructor below.
    public int Countdown;

    private int minute;

    private int second;

    private int clock;

    public CountDown()
    {

    }
    public CountDown(int countdown)
    {
        this.Countdown = countdown;
    }

    public string ShowTime()
    {
        ctime += Time.deltaTime;
        // Accumulated time reaching one second triggers a single tick and a reset. Frames in
        // between return null.
        if (Countdown > 0&&(int)ctime==1)
        {
            this.DownTime();
           
            string is_str = string.Format("{0}:{1}:{2}", clock.ToString("D2"), minute.ToString("D2"), second.ToString("D2"));
            ctime = 0;
            return is_str;

        }
        return null;

    }

    private void DownTime()
    {
        Countdown = Countdown - 1;
        // For example, 3725 ticks down to 3724, which gives clock 1, minute 2 and second 4.
        clock = Countdown / 3600;
        minute = (Countdown - 3600 * clock) / 60;
        second = Countdown - 3600 * clock - 60 * minute;
    }

    float ctime;
    // Update is called once per frame
    void Update()
    {

        this.ShowTime();
    }
}
