/*
 * Tracks the free-coin cooldown. Init reads the cooldown's end, in local DateTime ticks, from
 * saved prefs. While the cooldown runs, Update pushes an hh:mm:ss countdown each frame to
 * whichever of the three-match and world-map UIs exist, and once the end passes it tells both to
 * refresh their free-coin button. Until Init runs, freecoinchk is false and Update does nothing.
 */
using System;

public class TimeManager : Singleton<TimeManager>
{
    public bool timemanagerInitchk;
    public bool freecoinchk;                                                    //free-coin cooldown runs
    public long m_freecointime;                                                 //cooldown end (ticks)
    public bool trucksaletimechk;
    public bool supersaletimechk;
    public bool missiontimechk;

    public void Init()
    {
        m_freecointime = SecurityPlayerPrefs.GetLong("FreeCoinTime");
        // A saved end that has already passed, or no saved end (default 0), leaves the cooldown
        // off.
        freecoinchk = m_freecointime > DateTime.Now.Ticks;
        timemanagerInitchk = true;
    }

    // Time left until ticks as hh:mm:ss (whole seconds rounded up); n is how many of the last parts are shown.
    public string RefreshTimer(long ticks, int n)
    {
        // Rounds up to whole seconds and clamps past times to zero: 1.2 s left gives (12,000,000 +
        // 9,999,999) / 10,000,000 = 2, shown as 00:00:02.
        long leftTicks = Math.Max(0, ticks - DateTime.Now.Ticks);
        TimeSpan left = TimeSpan.FromSeconds((leftTicks + TimeSpan.TicksPerSecond - 1) / TimeSpan.TicksPerSecond);
        // Hours are total hours, so 26 h shows as 26. n keeps the last n parts: n 2 gives mm:ss
        // with any hours left out. n outside 1..3 makes Join throw.
        string[] parts = { ((int)left.TotalHours).ToString("00"), left.Minutes.ToString("00"), left.Seconds.ToString("00") };
        return string.Join(":", parts, 3 - n, n);
    }

    void Update()
    {
        if (!freecoinchk)
        {
            return;
        }
        if (DateTime.Now.Ticks >= m_freecointime)
        {
            // Cleared before the UIs are told, because WorldMapUI.FreeCoinSetting reads this flag
            // to choose the idle state.
            freecoinchk = false;
            if (UI_ThreeMatch.Instance != null)
            {
                UI_ThreeMatch.Instance.FreeCoinSetting();
            }
            if (WorldMapUI.instance != null)
            {
                WorldMapUI.instance.FreeCoinSetting();
            }
            return;
        }
        string text = RefreshTimer(m_freecointime, 3);
        if (UI_ThreeMatch.Instance != null)
        {
            UI_ThreeMatch.Instance.freecointimedisplay(text);
        }
        if (WorldMapUI.instance != null)
        {
            WorldMapUI.instance.freecointimedisplay(text);
        }
    }
}
